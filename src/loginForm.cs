/*
 * Shows a borderless sign-in dialog that pre-fills protected credentials from the application
 * settings, then signs in through a shared RemoteSessionManager. A login click, or Enter in the
 * password box, disables the login button and runs LoginAsync. That either takes the
 * stay-signed-in path through demo mode or checks the typed password. It then saves settings and
 * closes, closes without saving, or clears the fields for another try. The result is left in
 * public fields such as LoginSucceeded and ShouldClose for callers to read.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using Localization;
using ComponentFactory.Krypton.Toolkit;

namespace App.Connections
{
    public class LoginForm : KryptonForm
    {
        /// <summary>
        /// Set by auto sign-in in the constructor, by the demo-mode path and by the credential
        /// checks; LoginAsync saves credentials and closes only when it is true.
        /// </summary>
        public bool LoginSucceeded;

        /// <summary>
        /// Latched: GetStaySignedIn sets it while the checkbox is ticked and never clears it.
        /// </summary>
        public bool StaySignedIn;

        /// <summary>
        /// When true, the close image sets ShouldClose before closing; otherwise ShouldClose keeps
        /// whatever the constructor or LoginAsync left.
        /// </summary>
        public bool CloseOnCancel;

        private RemoteSessionManager sessionManager;

        /// <summary>
        /// Windows message for a mouse press outside the client area; sent with HtCaption, the
        /// caption hit-test code, it makes the system treat the press as one on the title bar.
        /// </summary>
        public const int WmNcLButtonDown = 161;

        public const int HtCaption = 2;

        private IContainer components;

        private KryptonSplitContainer credentialsSplitContainer;

        private KryptonSplitContainer labelsSplitContainer;

        private KryptonLabel usernameLabel;

        private KryptonLabel passwordLabel;

        private KryptonSplitContainer inputsSplitContainer;

        private KryptonTextBox usernameTextBox;

        private KryptonTextBox passwordTextBox;

        private KryptonSplitContainer mainSplitContainer;

        private KryptonSplitContainer rememberSplitContainer;

        private KryptonCheckBox rememberCheckBox;

        private KryptonSplitContainer lowerSplitContainer;

        private PictureBox forgotPasswordPictureBox;

        public KryptonButton loginButton;

        private KryptonSplitContainer optionsSplitContainer;

        private KryptonSplitContainer buttonsSplitContainer;

        private KryptonButton staySignedInButton;

        private KryptonPalette palette;

        private KryptonManager kryptonManager;

        private KryptonPanel contentPanel;

        private KryptonGroup contentGroup;

        private KryptonSplitContainer rootSplitContainer;

        private System.Windows.Forms.TableLayoutPanel titleLayoutPanel;

        private PictureBox logoPictureBox;

        private PictureBox closePictureBox;

        private KryptonLabel titleLabel;

        private KryptonCheckBox staySignedInCheckBox;

        private System.Windows.Forms.ToolTip toolTip;

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Starts true; LoginAsync and auto sign-in set it false, and only the close image with
        /// CloseOnCancel sets it true again.
        /// </summary>
        public bool ShouldClose = true;

        public string lastUsername = StringTable.GetText005();

        /// <summary>
        /// The manager reference is stored for LoginAsync and the credential checks; saved values
        /// pass through CredentialProtector to become plain text before they reach the text boxes.
        /// </summary>
        public LoginForm(ref RemoteSessionManager manager, bool closeOnCancel)
        {
            InitializeComponent();
            sessionManager = manager;
            string savedUserName = CredentialProtector.ToPlainString(CredentialProtector.UnprotectToSecureString(AppSettings.Default.EmeraldUserName));
            // The saved name is shown only when the remember setting is on and either the stored
            // protected value or its decoded text differs from the string table value.
            if (AppSettings.Default.EmeraldUserName != StringTable.GetText005() || savedUserName != StringTable.GetText005())
            {
                if (AppSettings.Default.RememberEmeraldCredentials)
                {
                    usernameTextBox.Text = savedUserName;
                }
            }
            if (AppSettings.Default.RememberEmeraldCredentials)
            {
                rememberCheckBox.Checked = true;
            }
            // Auto sign-in fills both boxes from the protected settings and marks the form as
            // logged in without contacting sessionManager.
            if (AppSettings.Default.autoLogIn)
            {
                string savedPassword = CredentialProtector.ToPlainString(CredentialProtector.UnprotectToSecureString(AppSettings.Default.password));
                usernameTextBox.Text = savedUserName;
                passwordTextBox.Text = savedPassword;
                savedUserName = CredentialProtector.ToPlainString(CredentialProtector.UnprotectToSecureString(AppSettings.Default.EmeraldUserName));
                usernameTextBox.Text = savedUserName;
                LoginSucceeded = true;
                ShouldClose = false;
            }
            CloseOnCancel = closeOnCancel;
        }

        /// <summary>
        /// The form has no border, so a left press on the title label or logo is handed to Windows
        /// as a caption press, which lets the user drag the window.
        /// </summary>
        private void OnTitleMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                ReleaseCapture();
                SendMessage(Handle, WmNcLButtonDown, HtCaption, 0);
            }
        }

        /// <summary>
        /// The button is disabled before awaiting, so a second click, or Enter via
        /// OnPasswordKeyDown, is ignored while this attempt runs.
        /// </summary>
        public async void OnLoginClick(object sender, EventArgs e)
        {
            loginButton.Enabled = false;
            await LoginAsync();
        }

        public async Task LoginAsync()
        {
            ShouldClose = false;
            // Captured here because ValidateCredentialsAsync and AuthenticateAsync read
            // lastUsername rather than the text box.
            lastUsername = usernameTextBox.Text;
            try
            {
                // With stay-signed-in, LoadDemoMode's result is the outcome and the credential
                // check is skipped. Otherwise demo mode is entered first and the credentials
                // decide.
                if (GetStaySignedIn())
                {
                    LoginSucceeded = sessionManager.LoadDemoMode();
                }
                else if (sessionManager != null)
                {
                    sessionManager.LeaveDemoMode();
                    await ValidateCredentialsAsync();
                }
                if (LoginSucceeded)
                {
                    // Both fields are protected and saved on every success, whatever the remember
                    // checkbox says; only the remember flag itself follows the checkbox.
                    SaveRememberOption();
                    AppSettings.Default.password = CredentialProtector.ProtectSecureString(CredentialProtector.ToSecureString(passwordTextBox.Text));
                    AppSettings.Default.EmeraldUserName = CredentialProtector.ProtectSecureString(CredentialProtector.ToSecureString(usernameTextBox.Text));
                    AppSettings.Default.Save();
                    Close();
                }
                else if (!sessionManager.IsSessionActive())
                {
                    // A failed attempt with no active session ends the dialog instead of offering
                    // a retry.
                    Close();
                }
                else
                {
                    // This is the only branch here that re-enables the button; the remember box is
                    // also unticked.
                    usernameTextBox.Clear();
                    passwordTextBox.Clear();
                    rememberCheckBox.Checked = false;
                    loginButton.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                // After an exception the login button stays disabled until OnFormClosing
                // re-enables it.
                Logger.AppLogger.Error(StringTable.GetString894() + ex.ToString());
            }
        }

        /// <summary>
        /// An empty password shows a message box that closes itself after 5000 ms and leaves
        /// LoginSucceeded unchanged; otherwise the session manager's answer replaces it.
        /// </summary>
        public async Task ValidateCredentialsAsync()
        {
            try
            {
                if (passwordTextBox.Text != string.Empty)
                {
                    LoginSucceeded = await sessionManager.LoginAsync(lastUsername, passwordTextBox.Text);
                }
                else
                {
                    AutoClosingMessageBox.Show(StringTable.GetString810(), StringTable.GetString811(), 5000, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.DialogResult.None);
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetString895() + ex.ToString());
            }
        }

        /// <summary>
        /// Passes the retry and save choices on to the session manager; like
        /// ValidateCredentialsAsync it depends on lastUsername being set first.
        /// </summary>
        public async Task AuthenticateAsync(bool allowRetry, bool saveCredentials)
        {
            try
            {
                LoginSucceeded = await sessionManager.LoginWithRetryAsync(lastUsername, passwordTextBox.Text, allowRetry, saveCredentials);
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetString895() + ex.ToString());
            }
        }

        /// <summary>
        /// Writes the checkbox state and saves settings at once; on success LoginAsync saves again
        /// after storing the credentials.
        /// </summary>
        public void SaveRememberOption()
        {
            try
            {
                if (rememberCheckBox.Checked)
                {
                    AppSettings.Default.RememberEmeraldCredentials = true;
                }
                else
                {
                    AppSettings.Default.RememberEmeraldCredentials = false;
                }
                AppSettings.Default.Save();
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText187() + ex.ToString());
            }
        }

        /// <summary>
        /// Example: ticked, then unticked. The first call sets StaySignedIn and returns true; the
        /// second call skips the assignment and still returns true.
        /// </summary>
        public bool GetStaySignedIn()
        {
            if (staySignedInCheckBox.Checked)
            {
                StaySignedIn = true;
            }
            return StaySignedIn;
        }

        /// <summary>
        /// Close raises FormClosing, so OnFormClosing runs on this path too.
        /// </summary>
        private void OnCloseClick(object sender, EventArgs e)
        {
            try
            {
                if (CloseOnCancel)
                {
                    ShouldClose = true;
                }
                Close();
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText188() + ex.ToString());
            }
        }

        private void OnPasswordKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Return && loginButton.Enabled)
                {
                    // Pressing Enter in the password box follows the same path as clicking the
                    // login button, and like the button does nothing while a login is pending.
                    OnLoginClick(sender, e);
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText189() + ex.ToString());
            }
        }

        /// <summary>
        /// Runs on every close path, so the login button is enabled again if the form instance is
        /// shown again.
        /// </summary>
        private void OnFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            try
            {
                loginButton.Enabled = true;
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error((object)(StringTable.GetText190() + ex.Source));
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        /// <summary>
        /// The palette, Krypton manager and tool tip were created with components, so disposing it
        /// releases them; base.Dispose handles the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds nested fixed split containers with zero-width splitters under a 40-pixel black
        /// title row, and applies the palette globally through kryptonManager. It wires Enter in
        /// the password box, the login click, the close image and title dragging. The
        /// stay-signed-in button is hidden and the checkbox fills its place. Layout is suspended
        /// and BeginInit called before any property is set, then resumed once all of them are in
        /// place.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginForm));
            credentialsSplitContainer = new KryptonSplitContainer();
            labelsSplitContainer = new KryptonSplitContainer();
            usernameLabel = new KryptonLabel();
            passwordLabel = new KryptonLabel();
            inputsSplitContainer = new KryptonSplitContainer();
            usernameTextBox = new KryptonTextBox();
            passwordTextBox = new KryptonTextBox();
            mainSplitContainer = new KryptonSplitContainer();
            lowerSplitContainer = new KryptonSplitContainer();
            optionsSplitContainer = new KryptonSplitContainer();
            rememberSplitContainer = new KryptonSplitContainer();
            forgotPasswordPictureBox = new PictureBox();
            rememberCheckBox = new KryptonCheckBox();
            buttonsSplitContainer = new KryptonSplitContainer();
            staySignedInCheckBox = new KryptonCheckBox();
            staySignedInButton = new KryptonButton();
            loginButton = new KryptonButton();
            palette = new KryptonPalette(components);
            kryptonManager = new KryptonManager(components);
            contentPanel = new KryptonPanel();
            contentGroup = new KryptonGroup();
            rootSplitContainer = new KryptonSplitContainer();
            titleLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            closePictureBox = new PictureBox();
            titleLabel = new KryptonLabel();
            logoPictureBox = new PictureBox();
            toolTip = new System.Windows.Forms.ToolTip(components);
            ((System.ComponentModel.ISupportInitialize)credentialsSplitContainer).BeginInit();
            ((System.ComponentModel.ISupportInitialize)credentialsSplitContainer.Panel1).BeginInit();
            ((System.Windows.Forms.Control)credentialsSplitContainer.Panel1).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)credentialsSplitContainer.Panel2).BeginInit();
            ((System.Windows.Forms.Control)credentialsSplitContainer.Panel2).SuspendLayout();
            ((System.Windows.Forms.Control)credentialsSplitContainer).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)labelsSplitContainer).BeginInit();
            ((System.ComponentModel.ISupportInitialize)labelsSplitContainer.Panel1).BeginInit();
            ((System.Windows.Forms.Control)labelsSplitContainer.Panel1).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)labelsSplitContainer.Panel2).BeginInit();
            ((System.Windows.Forms.Control)labelsSplitContainer.Panel2).SuspendLayout();
            ((System.Windows.Forms.Control)labelsSplitContainer).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)inputsSplitContainer).BeginInit();
            ((System.ComponentModel.ISupportInitialize)inputsSplitContainer.Panel1).BeginInit();
            ((System.Windows.Forms.Control)inputsSplitContainer.Panel1).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)inputsSplitContainer.Panel2).BeginInit();
            ((System.Windows.Forms.Control)inputsSplitContainer.Panel2).SuspendLayout();
            ((System.Windows.Forms.Control)inputsSplitContainer).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)mainSplitContainer).BeginInit();
            ((System.ComponentModel.ISupportInitialize)mainSplitContainer.Panel1).BeginInit();
            ((System.Windows.Forms.Control)mainSplitContainer.Panel1).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)mainSplitContainer.Panel2).BeginInit();
            ((System.Windows.Forms.Control)mainSplitContainer.Panel2).SuspendLayout();
            ((System.Windows.Forms.Control)mainSplitContainer).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)lowerSplitContainer).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lowerSplitContainer.Panel1).BeginInit();
            ((System.Windows.Forms.Control)lowerSplitContainer.Panel1).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)lowerSplitContainer.Panel2).BeginInit();
            ((System.Windows.Forms.Control)lowerSplitContainer.Panel2).SuspendLayout();
            ((System.Windows.Forms.Control)lowerSplitContainer).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)optionsSplitContainer).BeginInit();
            ((System.ComponentModel.ISupportInitialize)optionsSplitContainer.Panel1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)optionsSplitContainer.Panel2).BeginInit();
            ((System.Windows.Forms.Control)optionsSplitContainer.Panel2).SuspendLayout();
            ((System.Windows.Forms.Control)optionsSplitContainer).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)rememberSplitContainer).BeginInit();
            ((System.ComponentModel.ISupportInitialize)rememberSplitContainer.Panel1).BeginInit();
            ((System.Windows.Forms.Control)rememberSplitContainer.Panel1).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)rememberSplitContainer.Panel2).BeginInit();
            ((System.Windows.Forms.Control)rememberSplitContainer.Panel2).SuspendLayout();
            ((System.Windows.Forms.Control)rememberSplitContainer).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)forgotPasswordPictureBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)buttonsSplitContainer).BeginInit();
            ((System.ComponentModel.ISupportInitialize)buttonsSplitContainer.Panel1).BeginInit();
            ((System.Windows.Forms.Control)buttonsSplitContainer.Panel1).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)buttonsSplitContainer.Panel2).BeginInit();
            ((System.Windows.Forms.Control)buttonsSplitContainer.Panel2).SuspendLayout();
            ((System.Windows.Forms.Control)buttonsSplitContainer).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)contentPanel).BeginInit();
            ((System.Windows.Forms.Control)contentPanel).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)contentGroup).BeginInit();
            ((System.ComponentModel.ISupportInitialize)contentGroup.Panel).BeginInit();
            ((System.Windows.Forms.Control)contentGroup.Panel).SuspendLayout();
            ((System.Windows.Forms.Control)contentGroup).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)rootSplitContainer).BeginInit();
            ((System.ComponentModel.ISupportInitialize)rootSplitContainer.Panel1).BeginInit();
            ((System.Windows.Forms.Control)rootSplitContainer.Panel1).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)rootSplitContainer.Panel2).BeginInit();
            ((System.Windows.Forms.Control)rootSplitContainer.Panel2).SuspendLayout();
            ((System.Windows.Forms.Control)rootSplitContainer).SuspendLayout();
            ((System.Windows.Forms.Control)titleLayoutPanel).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)closePictureBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)logoPictureBox).BeginInit();
            ((System.Windows.Forms.Control)this).SuspendLayout();
            credentialsSplitContainer.ContainerBackStyle = (PaletteBackStyle)19;
            ((System.Windows.Forms.Control)credentialsSplitContainer).Cursor = System.Windows.Forms.Cursors.Default;
            ((System.Windows.Forms.Control)credentialsSplitContainer).Dock = System.Windows.Forms.DockStyle.Fill;
            credentialsSplitContainer.IsSplitterFixed = true;
            ((System.Windows.Forms.Control)credentialsSplitContainer).Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)credentialsSplitContainer).Name = StringTable.GetText191();
            ((System.Windows.Forms.Control)credentialsSplitContainer.Panel1).Controls.Add((System.Windows.Forms.Control)(object)labelsSplitContainer);
            ((KryptonPanel)credentialsSplitContainer.Panel1).PanelBackStyle = (PaletteBackStyle)19;
            ((System.Windows.Forms.Control)credentialsSplitContainer.Panel2).Controls.Add((System.Windows.Forms.Control)(object)inputsSplitContainer);
            ((KryptonPanel)credentialsSplitContainer.Panel2).PanelBackStyle = (PaletteBackStyle)19;
            ((System.Windows.Forms.Control)credentialsSplitContainer).Size = new System.Drawing.Size(342, 58);
            credentialsSplitContainer.SplitterDistance = 152;
            credentialsSplitContainer.SplitterWidth = 0;
            ((System.Windows.Forms.Control)credentialsSplitContainer).TabIndex = 0;
            labelsSplitContainer.ContainerBackStyle = (PaletteBackStyle)19;
            ((System.Windows.Forms.Control)labelsSplitContainer).Cursor = System.Windows.Forms.Cursors.Default;
            ((System.Windows.Forms.Control)labelsSplitContainer).Dock = System.Windows.Forms.DockStyle.Fill;
            labelsSplitContainer.IsSplitterFixed = true;
            ((System.Windows.Forms.Control)labelsSplitContainer).Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)labelsSplitContainer).Name = StringTable.GetText192();
            labelsSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            ((System.Windows.Forms.Control)labelsSplitContainer.Panel1).Controls.Add((System.Windows.Forms.Control)(object)usernameLabel);
            ((KryptonPanel)labelsSplitContainer.Panel1).PanelBackStyle = (PaletteBackStyle)19;
            ((System.Windows.Forms.Control)labelsSplitContainer.Panel2).Controls.Add((System.Windows.Forms.Control)(object)passwordLabel);
            ((KryptonPanel)labelsSplitContainer.Panel2).PanelBackStyle = (PaletteBackStyle)19;
            ((System.Windows.Forms.Control)labelsSplitContainer).Size = new System.Drawing.Size(152, 58);
            labelsSplitContainer.SplitterDistance = 26;
            labelsSplitContainer.SplitterWidth = 0;
            ((System.Windows.Forms.Control)labelsSplitContainer).TabIndex = 0;
            ((System.Windows.Forms.Control)usernameLabel).Dock = System.Windows.Forms.DockStyle.Fill;
            ((System.Windows.Forms.Control)usernameLabel).Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)usernameLabel).Name = StringTable.GetText193();
            ((System.Windows.Forms.Control)usernameLabel).Size = new System.Drawing.Size(152, 26);
            ((System.Windows.Forms.Control)usernameLabel).TabIndex = 0;
            usernameLabel.Values.Text = StringTable.GetText194();
            ((System.Windows.Forms.Control)passwordLabel).Dock = System.Windows.Forms.DockStyle.Fill;
            ((System.Windows.Forms.Control)passwordLabel).Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)passwordLabel).Name = StringTable.GetText195();
            ((System.Windows.Forms.Control)passwordLabel).Size = new System.Drawing.Size(152, 32);
            ((System.Windows.Forms.Control)passwordLabel).TabIndex = 1;
            passwordLabel.Values.Text = StringTable.GetText196();
            inputsSplitContainer.ContainerBackStyle = (PaletteBackStyle)19;
            ((System.Windows.Forms.Control)inputsSplitContainer).Cursor = System.Windows.Forms.Cursors.Default;
            ((System.Windows.Forms.Control)inputsSplitContainer).Dock = System.Windows.Forms.DockStyle.Fill;
            inputsSplitContainer.IsSplitterFixed = true;
            ((System.Windows.Forms.Control)inputsSplitContainer).Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)inputsSplitContainer).Name = StringTable.GetText197();
            inputsSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            ((System.Windows.Forms.Control)inputsSplitContainer.Panel1).Controls.Add((System.Windows.Forms.Control)(object)usernameTextBox);
            ((KryptonPanel)inputsSplitContainer.Panel1).PanelBackStyle = (PaletteBackStyle)19;
            ((System.Windows.Forms.Control)inputsSplitContainer.Panel2).Controls.Add((System.Windows.Forms.Control)(object)passwordTextBox);
            ((KryptonPanel)inputsSplitContainer.Panel2).PanelBackStyle = (PaletteBackStyle)19;
            ((System.Windows.Forms.Control)inputsSplitContainer).Size = new System.Drawing.Size(190, 58);
            inputsSplitContainer.SplitterDistance = 26;
            inputsSplitContainer.SplitterWidth = 0;
            ((System.Windows.Forms.Control)inputsSplitContainer).TabIndex = 0;
            ((System.Windows.Forms.Control)usernameTextBox).AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            ((System.Windows.Forms.Control)usernameTextBox).Dock = System.Windows.Forms.DockStyle.Fill;
            ((System.Windows.Forms.Control)usernameTextBox).Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)usernameTextBox).Name = StringTable.GetText198();
            ((System.Windows.Forms.Control)usernameTextBox).Size = new System.Drawing.Size(190, 23);
            ((System.Windows.Forms.Control)usernameTextBox).TabIndex = 0;
            ((System.Windows.Forms.Control)passwordTextBox).AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            ((System.Windows.Forms.Control)passwordTextBox).Dock = System.Windows.Forms.DockStyle.Fill;
            ((System.Windows.Forms.Control)passwordTextBox).Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)passwordTextBox).Name = StringTable.GetText199();
            passwordTextBox.PasswordChar = '*';
            ((System.Windows.Forms.Control)passwordTextBox).Size = new System.Drawing.Size(190, 23);
            ((System.Windows.Forms.Control)passwordTextBox).TabIndex = 1;
            ((System.Windows.Forms.Control)passwordTextBox).KeyDown += new System.Windows.Forms.KeyEventHandler(OnPasswordKeyDown);
            mainSplitContainer.ContainerBackStyle = (PaletteBackStyle)19;
            ((System.Windows.Forms.Control)mainSplitContainer).Cursor = System.Windows.Forms.Cursors.Default;
            ((System.Windows.Forms.Control)mainSplitContainer).Dock = System.Windows.Forms.DockStyle.Fill;
            mainSplitContainer.IsSplitterFixed = true;
            ((System.Windows.Forms.Control)mainSplitContainer).Location = new System.Drawing.Point(10, 10);
            ((System.Windows.Forms.Control)mainSplitContainer).Name = StringTable.GetText200();
            mainSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            ((System.Windows.Forms.Control)mainSplitContainer.Panel1).Controls.Add((System.Windows.Forms.Control)(object)credentialsSplitContainer);
            ((KryptonPanel)mainSplitContainer.Panel1).PanelBackStyle = (PaletteBackStyle)19;
            mainSplitContainer.Panel1MinSize = 50;
            ((System.Windows.Forms.Control)mainSplitContainer.Panel2).Controls.Add((System.Windows.Forms.Control)(object)lowerSplitContainer);
            ((KryptonPanel)mainSplitContainer.Panel2).PanelBackStyle = (PaletteBackStyle)19;
            ((System.Windows.Forms.Control)mainSplitContainer).Size = new System.Drawing.Size(342, 159);
            mainSplitContainer.SplitterDistance = 58;
            mainSplitContainer.SplitterWidth = 0;
            ((System.Windows.Forms.Control)mainSplitContainer).TabIndex = 0;
            lowerSplitContainer.ContainerBackStyle = (PaletteBackStyle)19;
            ((System.Windows.Forms.Control)lowerSplitContainer).Cursor = System.Windows.Forms.Cursors.Default;
            ((System.Windows.Forms.Control)lowerSplitContainer).Dock = System.Windows.Forms.DockStyle.Fill;
            lowerSplitContainer.IsSplitterFixed = true;
            ((System.Windows.Forms.Control)lowerSplitContainer).Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)lowerSplitContainer).Name = StringTable.GetText201();
            lowerSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            ((System.Windows.Forms.Control)lowerSplitContainer.Panel1).Controls.Add((System.Windows.Forms.Control)(object)optionsSplitContainer);
            ((KryptonPanel)lowerSplitContainer.Panel1).PanelBackStyle = (PaletteBackStyle)19;
            ((System.Windows.Forms.Control)lowerSplitContainer.Panel2).Controls.Add((System.Windows.Forms.Control)(object)buttonsSplitContainer);
            ((KryptonPanel)lowerSplitContainer.Panel2).PanelBackStyle = (PaletteBackStyle)19;
            ((System.Windows.Forms.Control)lowerSplitContainer).Size = new System.Drawing.Size(342, 101);
            lowerSplitContainer.SplitterWidth = 0;
            ((System.Windows.Forms.Control)lowerSplitContainer).TabIndex = 1;
            optionsSplitContainer.ContainerBackStyle = (PaletteBackStyle)19;
            ((System.Windows.Forms.Control)optionsSplitContainer).Dock = System.Windows.Forms.DockStyle.Fill;
            optionsSplitContainer.IsSplitterFixed = true;
            ((System.Windows.Forms.Control)optionsSplitContainer).Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)optionsSplitContainer).Name = StringTable.GetText202();
            ((KryptonPanel)optionsSplitContainer.Panel1).PanelBackStyle = (PaletteBackStyle)19;
            ((System.Windows.Forms.Control)optionsSplitContainer.Panel2).Controls.Add((System.Windows.Forms.Control)(object)rememberSplitContainer);
            ((KryptonPanel)optionsSplitContainer.Panel2).PanelBackStyle = (PaletteBackStyle)19;
            ((System.Windows.Forms.Control)optionsSplitContainer).Size = new System.Drawing.Size(342, 50);
            optionsSplitContainer.SplitterDistance = 152;
            optionsSplitContainer.SplitterWidth = 0;
            ((System.Windows.Forms.Control)optionsSplitContainer).TabIndex = 1;
            rememberSplitContainer.ContainerBackStyle = (PaletteBackStyle)19;
            ((System.Windows.Forms.Control)rememberSplitContainer).Cursor = System.Windows.Forms.Cursors.Default;
            ((System.Windows.Forms.Control)rememberSplitContainer).Dock = System.Windows.Forms.DockStyle.Fill;
            rememberSplitContainer.IsSplitterFixed = true;
            ((System.Windows.Forms.Control)rememberSplitContainer).Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)rememberSplitContainer).Name = StringTable.GetText203();
            ((System.Windows.Forms.Control)rememberSplitContainer.Panel1).Controls.Add((System.Windows.Forms.Control)(object)forgotPasswordPictureBox);
            ((System.Windows.Forms.Control)rememberSplitContainer.Panel1).Padding = new System.Windows.Forms.Padding(10);
            ((KryptonPanel)rememberSplitContainer.Panel1).PanelBackStyle = (PaletteBackStyle)19;
            ((System.Windows.Forms.Control)rememberSplitContainer.Panel2).Controls.Add((System.Windows.Forms.Control)(object)rememberCheckBox);
            ((KryptonPanel)rememberSplitContainer.Panel2).PanelBackStyle = (PaletteBackStyle)19;
            ((System.Windows.Forms.Control)rememberSplitContainer).Size = new System.Drawing.Size(190, 50);
            rememberSplitContainer.SplitterDistance = 46;
            rememberSplitContainer.SplitterWidth = 0;
            ((System.Windows.Forms.Control)rememberSplitContainer).TabIndex = 1;
            ((System.Windows.Forms.Control)forgotPasswordPictureBox).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)forgotPasswordPictureBox).Dock = System.Windows.Forms.DockStyle.Fill;
            forgotPasswordPictureBox.Image = AppResources.forgot_password;
            ((PictureBox)forgotPasswordPictureBox).InitialImage = (System.Drawing.Image)null;
            ((System.Windows.Forms.Control)forgotPasswordPictureBox).Location = new System.Drawing.Point(10, 10);
            ((System.Windows.Forms.Control)forgotPasswordPictureBox).Name = StringTable.GetText204();
            ((System.Windows.Forms.Control)forgotPasswordPictureBox).Size = new System.Drawing.Size(26, 30);
            ((System.Windows.Forms.Control)forgotPasswordPictureBox).TabIndex = 0;
            ((PictureBox)forgotPasswordPictureBox).TabStop = false;
            ((System.Windows.Forms.Control)rememberCheckBox).AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            ((System.Windows.Forms.Control)rememberCheckBox).Dock = System.Windows.Forms.DockStyle.Fill;
            ((System.Windows.Forms.Control)rememberCheckBox).Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)rememberCheckBox).Name = StringTable.GetText205();
            ((System.Windows.Forms.Control)rememberCheckBox).Size = new System.Drawing.Size(144, 50);
            ((System.Windows.Forms.Control)rememberCheckBox).TabIndex = 0;
            rememberCheckBox.Values.Text = StringTable.GetText206();
            buttonsSplitContainer.ContainerBackStyle = (PaletteBackStyle)19;
            ((System.Windows.Forms.Control)buttonsSplitContainer).Dock = System.Windows.Forms.DockStyle.Fill;
            buttonsSplitContainer.IsSplitterFixed = true;
            ((System.Windows.Forms.Control)buttonsSplitContainer).Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)buttonsSplitContainer).Name = StringTable.GetText207();
            ((System.Windows.Forms.Control)buttonsSplitContainer.Panel1).Controls.Add((System.Windows.Forms.Control)(object)staySignedInCheckBox);
            ((System.Windows.Forms.Control)buttonsSplitContainer.Panel1).Controls.Add((System.Windows.Forms.Control)(object)staySignedInButton);
            ((System.Windows.Forms.Control)buttonsSplitContainer.Panel1).Padding = new System.Windows.Forms.Padding(10);
            ((KryptonPanel)buttonsSplitContainer.Panel1).PanelBackStyle = (PaletteBackStyle)19;
            ((System.Windows.Forms.Control)buttonsSplitContainer.Panel2).Controls.Add((System.Windows.Forms.Control)(object)loginButton);
            ((System.Windows.Forms.Control)buttonsSplitContainer.Panel2).Padding = new System.Windows.Forms.Padding(10);
            ((KryptonPanel)buttonsSplitContainer.Panel2).PanelBackStyle = (PaletteBackStyle)19;
            ((System.Windows.Forms.Control)buttonsSplitContainer).Size = new System.Drawing.Size(342, 51);
            buttonsSplitContainer.SplitterDistance = 152;
            buttonsSplitContainer.SplitterWidth = 0;
            ((System.Windows.Forms.Control)buttonsSplitContainer).TabIndex = 1;
            ((System.Windows.Forms.Control)staySignedInCheckBox).AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            ((System.Windows.Forms.Control)staySignedInCheckBox).Dock = System.Windows.Forms.DockStyle.Fill;
            ((System.Windows.Forms.Control)staySignedInCheckBox).Location = new System.Drawing.Point(10, 10);
            ((System.Windows.Forms.Control)staySignedInCheckBox).Name = StringTable.GetText208();
            ((System.Windows.Forms.Control)staySignedInCheckBox).Size = new System.Drawing.Size(132, 31);
            ((System.Windows.Forms.Control)staySignedInCheckBox).TabIndex = 2;
            toolTip.SetToolTip((System.Windows.Forms.Control)(object)staySignedInCheckBox, StringTable.GetText209());
            staySignedInCheckBox.Values.Text = StringTable.GetText210();
            ((System.Windows.Forms.Control)staySignedInButton).AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            ((System.Windows.Forms.Control)staySignedInButton).AutoSize = true;
            ((System.Windows.Forms.Control)staySignedInButton).Dock = System.Windows.Forms.DockStyle.Fill;
            ((System.Windows.Forms.Control)staySignedInButton).Location = new System.Drawing.Point(10, 10);
            ((System.Windows.Forms.Control)staySignedInButton).Name = StringTable.GetText211();
            ((System.Windows.Forms.Control)staySignedInButton).Size = new System.Drawing.Size(132, 31);
            ((System.Windows.Forms.Control)staySignedInButton).TabIndex = 1;
            staySignedInButton.Values.Text = StringTable.GetText210();
            ((System.Windows.Forms.Control)staySignedInButton).Visible = false;
            ((System.Windows.Forms.Control)loginButton).AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            ((System.Windows.Forms.Control)loginButton).AutoSize = true;
            ((System.Windows.Forms.Control)loginButton).Dock = System.Windows.Forms.DockStyle.Fill;
            ((System.Windows.Forms.Control)loginButton).Location = new System.Drawing.Point(10, 10);
            ((System.Windows.Forms.Control)loginButton).Name = StringTable.GetText212();
            ((System.Windows.Forms.Control)loginButton).Size = new System.Drawing.Size(170, 31);
            ((System.Windows.Forms.Control)loginButton).TabIndex = 0;
            loginButton.Values.Text = StringTable.GetText213();
            ((System.Windows.Forms.Control)loginButton).Click += new System.EventHandler(OnLoginClick);
            palette.BasePaletteMode = (PaletteMode)4;
            palette.ButtonStyles.ButtonAlternate.StateCheckedNormal.Back.Color1 = System.Drawing.Color.Black;
            palette.ButtonStyles.ButtonAlternate.StateCheckedNormal.Back.Color2 = System.Drawing.Color.Black;
            palette.ButtonStyles.ButtonAlternate.StateCheckedNormal.Back.ColorStyle = (PaletteColorStyle)2;
            palette.ButtonStyles.ButtonAlternate.StateCheckedNormal.Border.DrawBorders = (PaletteDrawBorders)15;
            palette.ButtonStyles.ButtonAlternate.StateCheckedNormal.Border.Rounding = 0;
            palette.ButtonStyles.ButtonAlternate.StateCheckedNormal.Border.Width = 0;
            palette.ButtonStyles.ButtonAlternate.StateCheckedNormal.Content.LongText.Color1 = System.Drawing.Color.White;
            palette.ButtonStyles.ButtonAlternate.StateCheckedNormal.Content.LongText.Color2 = System.Drawing.Color.White;
            palette.ButtonStyles.ButtonAlternate.StateCheckedNormal.Content.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonAlternate.StateCheckedNormal.Content.ShortText.Color1 = System.Drawing.Color.White;
            palette.ButtonStyles.ButtonAlternate.StateCheckedNormal.Content.ShortText.Color2 = System.Drawing.Color.White;
            palette.ButtonStyles.ButtonAlternate.StateCheckedNormal.Content.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonAlternate.StateCommon.Back.Color1 = System.Drawing.Color.White;
            palette.ButtonStyles.ButtonAlternate.StateCommon.Back.Color2 = System.Drawing.Color.White;
            palette.ButtonStyles.ButtonAlternate.StateCommon.Back.ColorStyle = (PaletteColorStyle)2;
            palette.ButtonStyles.ButtonAlternate.StateCommon.Border.Color1 = System.Drawing.Color.FromArgb(204, 204, 204);
            palette.ButtonStyles.ButtonAlternate.StateCommon.Border.Color2 = System.Drawing.Color.FromArgb(204, 204, 204);
            palette.ButtonStyles.ButtonAlternate.StateCommon.Border.DrawBorders = (PaletteDrawBorders)15;
            palette.ButtonStyles.ButtonAlternate.StateCommon.Border.Rounding = 0;
            palette.ButtonStyles.ButtonAlternate.StateCommon.Border.Width = 3;
            palette.ButtonStyles.ButtonAlternate.StateCommon.Content.LongText.Color1 = System.Drawing.Color.Black;
            palette.ButtonStyles.ButtonAlternate.StateCommon.Content.LongText.Color2 = System.Drawing.Color.Black;
            palette.ButtonStyles.ButtonAlternate.StateCommon.Content.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonAlternate.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Black;
            palette.ButtonStyles.ButtonAlternate.StateCommon.Content.ShortText.Color2 = System.Drawing.Color.Black;
            palette.ButtonStyles.ButtonAlternate.StateCommon.Content.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonListItem.StateCheckedNormal.Back.Color1 = System.Drawing.Color.FromArgb(85, 85, 85);
            palette.ButtonStyles.ButtonListItem.StateCheckedNormal.Back.Color2 = System.Drawing.Color.FromArgb(85, 85, 85);
            palette.ButtonStyles.ButtonListItem.StateCheckedNormal.Back.ColorStyle = (PaletteColorStyle)2;
            palette.ButtonStyles.ButtonListItem.StateCheckedNormal.Border.Color1 = System.Drawing.Color.FromArgb(85, 85, 85);
            palette.ButtonStyles.ButtonListItem.StateCheckedNormal.Border.Color2 = System.Drawing.Color.FromArgb(85, 85, 85);
            palette.ButtonStyles.ButtonListItem.StateCheckedNormal.Border.DrawBorders = (PaletteDrawBorders)15;
            palette.ButtonStyles.ButtonListItem.StateCheckedNormal.Border.Rounding = 0;
            palette.ButtonStyles.ButtonListItem.StateCheckedNormal.Border.Width = 0;
            palette.ButtonStyles.ButtonListItem.StateCheckedNormal.Content.LongText.Color1 = System.Drawing.Color.White;
            palette.ButtonStyles.ButtonListItem.StateCheckedNormal.Content.LongText.Color2 = System.Drawing.Color.White;
            palette.ButtonStyles.ButtonListItem.StateCheckedNormal.Content.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonListItem.StateCheckedNormal.Content.ShortText.Color1 = System.Drawing.Color.White;
            palette.ButtonStyles.ButtonListItem.StateCheckedNormal.Content.ShortText.Color2 = System.Drawing.Color.White;
            palette.ButtonStyles.ButtonListItem.StateCheckedNormal.Content.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonListItem.StateCheckedTracking.Back.Color1 = System.Drawing.Color.FromArgb(225, 225, 225);
            palette.ButtonStyles.ButtonListItem.StateCheckedTracking.Back.Color2 = System.Drawing.Color.FromArgb(225, 225, 225);
            palette.ButtonStyles.ButtonListItem.StateCheckedTracking.Back.ColorStyle = (PaletteColorStyle)2;
            palette.ButtonStyles.ButtonListItem.StateCheckedTracking.Border.Color1 = System.Drawing.Color.FromArgb(225, 225, 225);
            palette.ButtonStyles.ButtonListItem.StateCheckedTracking.Border.Color2 = System.Drawing.Color.FromArgb(225, 225, 225);
            palette.ButtonStyles.ButtonListItem.StateCheckedTracking.Border.DrawBorders = (PaletteDrawBorders)15;
            palette.ButtonStyles.ButtonListItem.StateCheckedTracking.Border.Rounding = 0;
            palette.ButtonStyles.ButtonListItem.StateCheckedTracking.Border.Width = 0;
            palette.ButtonStyles.ButtonListItem.StateCheckedTracking.Content.LongText.Color1 = System.Drawing.Color.Black;
            palette.ButtonStyles.ButtonListItem.StateCheckedTracking.Content.LongText.Color2 = System.Drawing.Color.Black;
            palette.ButtonStyles.ButtonListItem.StateCheckedTracking.Content.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonListItem.StateCheckedTracking.Content.ShortText.Color1 = System.Drawing.Color.Black;
            palette.ButtonStyles.ButtonListItem.StateCheckedTracking.Content.ShortText.Color2 = System.Drawing.Color.Black;
            palette.ButtonStyles.ButtonListItem.StateCheckedTracking.Content.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonListItem.StateNormal.Content.LongText.Color1 = System.Drawing.Color.Black;
            palette.ButtonStyles.ButtonListItem.StateNormal.Content.LongText.Color2 = System.Drawing.Color.Black;
            palette.ButtonStyles.ButtonListItem.StateNormal.Content.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonListItem.StateNormal.Content.ShortText.Color1 = System.Drawing.Color.Black;
            palette.ButtonStyles.ButtonListItem.StateNormal.Content.ShortText.Color2 = System.Drawing.Color.Black;
            palette.ButtonStyles.ButtonListItem.StateNormal.Content.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonListItem.StateTracking.Back.Color1 = System.Drawing.Color.FromArgb(225, 225, 225);
            palette.ButtonStyles.ButtonListItem.StateTracking.Back.Color2 = System.Drawing.Color.FromArgb(225, 225, 225);
            palette.ButtonStyles.ButtonListItem.StateTracking.Back.ColorStyle = (PaletteColorStyle)2;
            palette.ButtonStyles.ButtonListItem.StateTracking.Border.Color1 = System.Drawing.Color.FromArgb(225, 225, 225);
            palette.ButtonStyles.ButtonListItem.StateTracking.Border.Color2 = System.Drawing.Color.FromArgb(225, 225, 225);
            palette.ButtonStyles.ButtonListItem.StateTracking.Border.DrawBorders = (PaletteDrawBorders)15;
            palette.ButtonStyles.ButtonListItem.StateTracking.Border.Rounding = 0;
            palette.ButtonStyles.ButtonListItem.StateTracking.Border.Width = 0;
            palette.ButtonStyles.ButtonListItem.StateTracking.Content.LongText.Color1 = System.Drawing.Color.Black;
            palette.ButtonStyles.ButtonListItem.StateTracking.Content.LongText.Color2 = System.Drawing.Color.Black;
            palette.ButtonStyles.ButtonListItem.StateTracking.Content.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonListItem.StateTracking.Content.ShortText.Color1 = System.Drawing.Color.Black;
            palette.ButtonStyles.ButtonListItem.StateTracking.Content.ShortText.Color2 = System.Drawing.Color.Black;
            palette.ButtonStyles.ButtonListItem.StateTracking.Content.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonNavigatorMini.OverrideDefault.Content.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonNavigatorMini.OverrideDefault.Content.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonNavigatorMini.OverrideFocus.Content.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonNavigatorMini.OverrideFocus.Content.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonNavigatorMini.StateCheckedNormal.Border.DrawBorders = (PaletteDrawBorders)15;
            palette.ButtonStyles.ButtonNavigatorMini.StateCheckedNormal.Border.Width = 1;
            palette.ButtonStyles.ButtonNavigatorMini.StateCheckedNormal.Content.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonNavigatorMini.StateCheckedNormal.Content.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonNavigatorMini.StateCheckedPressed.Border.DrawBorders = (PaletteDrawBorders)15;
            palette.ButtonStyles.ButtonNavigatorMini.StateCheckedPressed.Border.Width = 1;
            palette.ButtonStyles.ButtonNavigatorMini.StateCheckedPressed.Content.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonNavigatorMini.StateCheckedPressed.Content.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonNavigatorMini.StateCheckedTracking.Border.DrawBorders = (PaletteDrawBorders)15;
            palette.ButtonStyles.ButtonNavigatorMini.StateCheckedTracking.Content.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonNavigatorMini.StateCheckedTracking.Content.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonNavigatorMini.StateCommon.Border.DrawBorders = (PaletteDrawBorders)15;
            palette.ButtonStyles.ButtonNavigatorMini.StateCommon.Border.Width = 1;
            palette.ButtonStyles.ButtonNavigatorMini.StateCommon.Content.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonNavigatorMini.StateCommon.Content.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonNavigatorMini.StateDisabled.Border.DrawBorders = (PaletteDrawBorders)15;
            palette.ButtonStyles.ButtonNavigatorMini.StateDisabled.Content.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonNavigatorMini.StateDisabled.Content.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonNavigatorMini.StateNormal.Border.DrawBorders = (PaletteDrawBorders)15;
            palette.ButtonStyles.ButtonNavigatorMini.StateNormal.Border.Width = 1;
            palette.ButtonStyles.ButtonNavigatorMini.StateNormal.Content.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonNavigatorMini.StateNormal.Content.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonNavigatorMini.StatePressed.Border.DrawBorders = (PaletteDrawBorders)15;
            palette.ButtonStyles.ButtonNavigatorMini.StatePressed.Border.Width = 1;
            palette.ButtonStyles.ButtonNavigatorMini.StatePressed.Content.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonNavigatorMini.StatePressed.Content.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonNavigatorMini.StateTracking.Border.DrawBorders = (PaletteDrawBorders)15;
            palette.ButtonStyles.ButtonNavigatorMini.StateTracking.Content.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonNavigatorMini.StateTracking.Content.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonStandalone.OverrideDefault.Back.Color1 = System.Drawing.Color.FromArgb(204, 204, 204);
            palette.ButtonStyles.ButtonStandalone.OverrideDefault.Back.Color2 = System.Drawing.Color.FromArgb(204, 204, 204);
            palette.ButtonStyles.ButtonStandalone.OverrideDefault.Back.ColorStyle = (PaletteColorStyle)2;
            palette.ButtonStyles.ButtonStandalone.OverrideDefault.Border.DrawBorders = (PaletteDrawBorders)15;
            palette.ButtonStyles.ButtonStandalone.OverrideDefault.Border.Rounding = 0;
            palette.ButtonStyles.ButtonStandalone.OverrideDefault.Border.Width = 0;
            palette.ButtonStyles.ButtonStandalone.OverrideDefault.Content.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonStandalone.OverrideDefault.Content.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonStandalone.OverrideFocus.Back.Color1 = System.Drawing.Color.FromArgb(172, 172, 172);
            palette.ButtonStyles.ButtonStandalone.OverrideFocus.Back.Color2 = System.Drawing.Color.FromArgb(172, 172, 172);
            palette.ButtonStyles.ButtonStandalone.OverrideFocus.Back.ColorStyle = (PaletteColorStyle)2;
            palette.ButtonStyles.ButtonStandalone.OverrideFocus.Border.DrawBorders = (PaletteDrawBorders)15;
            palette.ButtonStyles.ButtonStandalone.OverrideFocus.Border.Rounding = 0;
            palette.ButtonStyles.ButtonStandalone.OverrideFocus.Border.Width = 0;
            palette.ButtonStyles.ButtonStandalone.OverrideFocus.Content.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonStandalone.OverrideFocus.Content.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonStandalone.StateCheckedNormal.Back.Color1 = System.Drawing.Color.Black;
            palette.ButtonStyles.ButtonStandalone.StateCheckedNormal.Back.Color2 = System.Drawing.Color.Black;
            palette.ButtonStyles.ButtonStandalone.StateCheckedNormal.Back.ColorStyle = (PaletteColorStyle)2;
            palette.ButtonStyles.ButtonStandalone.StateCheckedNormal.Border.DrawBorders = (PaletteDrawBorders)15;
            palette.ButtonStyles.ButtonStandalone.StateCheckedNormal.Border.Rounding = 0;
            palette.ButtonStyles.ButtonStandalone.StateCheckedNormal.Border.Width = 0;
            palette.ButtonStyles.ButtonStandalone.StateCheckedNormal.Content.LongText.Color1 = System.Drawing.Color.White;
            palette.ButtonStyles.ButtonStandalone.StateCheckedNormal.Content.LongText.Color2 = System.Drawing.Color.White;
            palette.ButtonStyles.ButtonStandalone.StateCheckedNormal.Content.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonStandalone.StateCheckedNormal.Content.ShortText.Color1 = System.Drawing.Color.White;
            palette.ButtonStyles.ButtonStandalone.StateCheckedNormal.Content.ShortText.Color2 = System.Drawing.Color.White;
            palette.ButtonStyles.ButtonStandalone.StateCheckedNormal.Content.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonStandalone.StateDisabled.Back.Color1 = System.Drawing.Color.FromArgb(64, 64, 64);
            palette.ButtonStyles.ButtonStandalone.StateDisabled.Back.ColorStyle = (PaletteColorStyle)2;
            palette.ButtonStyles.ButtonStandalone.StateNormal.Back.Color1 = System.Drawing.Color.FromArgb(204, 204, 204);
            palette.ButtonStyles.ButtonStandalone.StateNormal.Back.Color2 = System.Drawing.Color.FromArgb(204, 204, 204);
            palette.ButtonStyles.ButtonStandalone.StateNormal.Back.ColorStyle = (PaletteColorStyle)2;
            palette.ButtonStyles.ButtonStandalone.StateNormal.Border.DrawBorders = (PaletteDrawBorders)15;
            palette.ButtonStyles.ButtonStandalone.StateNormal.Border.Rounding = 0;
            palette.ButtonStyles.ButtonStandalone.StateNormal.Border.Width = 0;
            palette.ButtonStyles.ButtonStandalone.StateNormal.Content.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonStandalone.StateNormal.Content.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonStandalone.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(172, 172, 172);
            palette.ButtonStyles.ButtonStandalone.StatePressed.Back.Color2 = System.Drawing.Color.FromArgb(172, 172, 172);
            palette.ButtonStyles.ButtonStandalone.StatePressed.Back.ColorStyle = (PaletteColorStyle)2;
            palette.ButtonStyles.ButtonStandalone.StatePressed.Border.DrawBorders = (PaletteDrawBorders)15;
            palette.ButtonStyles.ButtonStandalone.StatePressed.Border.Rounding = 0;
            palette.ButtonStyles.ButtonStandalone.StatePressed.Border.Width = 0;
            palette.ButtonStyles.ButtonStandalone.StatePressed.Content.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonStandalone.StatePressed.Content.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonStandalone.StateTracking.Back.Color1 = System.Drawing.Color.FromArgb(172, 172, 172);
            palette.ButtonStyles.ButtonStandalone.StateTracking.Back.Color2 = System.Drawing.Color.FromArgb(172, 172, 172);
            palette.ButtonStyles.ButtonStandalone.StateTracking.Back.ColorStyle = (PaletteColorStyle)2;
            palette.ButtonStyles.ButtonStandalone.StateTracking.Border.DrawBorders = (PaletteDrawBorders)15;
            palette.ButtonStyles.ButtonStandalone.StateTracking.Border.Rounding = 0;
            palette.ButtonStyles.ButtonStandalone.StateTracking.Border.Width = 0;
            palette.ButtonStyles.ButtonStandalone.StateTracking.Content.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.ButtonStyles.ButtonStandalone.StateTracking.Content.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            ((PaletteDouble)palette.ContextMenu.StateHighlight.ItemHighlight).Back.Color1 = System.Drawing.Color.LightGray;
            ((PaletteDouble)palette.ContextMenu.StateHighlight.ItemHighlight).Back.Color2 = System.Drawing.Color.FromArgb(0, 136, 206);
            ((PaletteDouble)palette.ContextMenu.StateHighlight.ItemHighlight).Back.ColorStyle = (PaletteColorStyle)53;
            ((PaletteDouble)palette.ContextMenu.StateHighlight.ItemHighlight).Border.Color1 = System.Drawing.Color.FromArgb(0, 136, 206);
            ((PaletteDouble)palette.ContextMenu.StateHighlight.ItemHighlight).Border.ColorStyle = (PaletteColorStyle)50;
            ((PaletteDouble)palette.ContextMenu.StateHighlight.ItemHighlight).Border.DrawBorders = (PaletteDrawBorders)15;
            palette.ControlStyles.ControlClient.StateCommon.Back.Color1 = System.Drawing.Color.White;
            palette.ControlStyles.ControlClient.StateCommon.Back.Color2 = System.Drawing.Color.White;
            palette.ControlStyles.ControlClient.StateCommon.Border.DrawBorders = (PaletteDrawBorders)15;
            palette.ControlStyles.ControlClient.StateCommon.Border.Rounding = 0;
            palette.ControlStyles.ControlClient.StateCommon.Border.Width = 0;
            palette.ControlStyles.ControlCustom1.StateCommon.Back.Color1 = System.Drawing.SystemColors.Control;
            palette.ControlStyles.ControlCustom1.StateCommon.Border.Draw = InheritBool.False;
            palette.ControlStyles.ControlCustom1.StateCommon.Border.DrawBorders = (PaletteDrawBorders)15;
            palette.ControlStyles.ControlCustom1.StateCommon.Border.Rounding = 0;
            palette.ControlStyles.ControlCustom1.StateCommon.Border.Width = 0;
            palette.ControlStyles.ControlGroupBox.StateCommon.Back.Color1 = System.Drawing.Color.Transparent;
            palette.ControlStyles.ControlGroupBox.StateCommon.Border.DrawBorders = (PaletteDrawBorders)15;
            palette.ControlStyles.ControlGroupBox.StateCommon.Border.Rounding = 0;
            palette.ControlStyles.ControlGroupBox.StateCommon.Border.Width = 0;
            palette.ControlStyles.ControlToolTip.StateNormal.Back.Color1 = System.Drawing.Color.LightGray;
            palette.ControlStyles.ControlToolTip.StateNormal.Border.Color1 = System.Drawing.Color.FromArgb(0, 136, 206);
            palette.ControlStyles.ControlToolTip.StateNormal.Border.DrawBorders = (PaletteDrawBorders)15;
            palette.ControlStyles.ControlToolTip.StateNormal.Border.Rounding = 0;
            palette.ControlStyles.ControlToolTip.StateNormal.Border.Width = 1;
            palette.FormStyles.FormCommon.StateCommon.Border.DrawBorders = (PaletteDrawBorders)15;
            palette.FormStyles.FormCommon.StateCommon.Border.Rounding = 0;
            palette.FormStyles.FormCommon.StateCommon.Border.Width = 0;
            palette.FormStyles.FormMain.StateActive.Border.DrawBorders = (PaletteDrawBorders)15;
            palette.FormStyles.FormMain.StateActive.Border.Rounding = 0;
            palette.FormStyles.FormMain.StateActive.Border.Width = 0;
            palette.FormStyles.FormMain.StateCommon.Border.DrawBorders = (PaletteDrawBorders)15;
            palette.FormStyles.FormMain.StateCommon.Border.Rounding = 0;
            palette.FormStyles.FormMain.StateCommon.Border.Width = 0;
            palette.LabelStyles.LabelBoldControl.StateCommon.LongText.Font = new System.Drawing.Font(StringTable.GetText215(), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelBoldControl.StateCommon.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 11.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelBoldPanel.StateCommon.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelBoldPanel.StateCommon.ShortText.Color1 = System.Drawing.Color.White;
            palette.LabelStyles.LabelBoldPanel.StateCommon.ShortText.Color2 = System.Drawing.Color.White;
            palette.LabelStyles.LabelBoldPanel.StateCommon.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelCaptionPanel.StateCommon.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelCaptionPanel.StateCommon.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelCommon.StateCommon.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelCommon.StateCommon.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelCustom1.StateCommon.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelCustom1.StateCommon.LongText.TextH = (PaletteRelativeAlign)1;
            palette.LabelStyles.LabelCustom1.StateCommon.LongText.TextV = (PaletteRelativeAlign)1;
            palette.LabelStyles.LabelCustom1.StateCommon.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelCustom1.StateCommon.ShortText.TextH = (PaletteRelativeAlign)1;
            palette.LabelStyles.LabelCustom1.StateCommon.ShortText.TextV = (PaletteRelativeAlign)1;
            palette.LabelStyles.LabelCustom2.StateCommon.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 18f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelCustom2.StateCommon.LongText.TextH = (PaletteRelativeAlign)1;
            palette.LabelStyles.LabelCustom2.StateCommon.LongText.TextV = (PaletteRelativeAlign)1;
            palette.LabelStyles.LabelCustom2.StateCommon.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 18f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelCustom2.StateCommon.ShortText.TextH = (PaletteRelativeAlign)1;
            palette.LabelStyles.LabelCustom2.StateCommon.ShortText.TextV = (PaletteRelativeAlign)1;
            palette.LabelStyles.LabelCustom3.StateCommon.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelCustom3.StateCommon.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelCustom3.StateCommon.ShortText.TextH = (PaletteRelativeAlign)2;
            palette.LabelStyles.LabelCustom3.StateCommon.ShortText.TextV = (PaletteRelativeAlign)1;
            palette.LabelStyles.LabelCustom3.StateNormal.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 15.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelCustom3.StateNormal.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 15.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelItalicControl.StateCommon.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelItalicControl.StateCommon.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelItalicPanel.StateCommon.LongText.Font = new System.Drawing.Font(StringTable.GetText216(), 9f, System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelItalicPanel.StateCommon.ShortText.Font = new System.Drawing.Font(StringTable.GetText216(), 9f, System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelKeyTip.StateCommon.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelKeyTip.StateCommon.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelNormalControl.StateCommon.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelNormalControl.StateCommon.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelNormalPanel.StateCommon.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelNormalPanel.StateCommon.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelSuperTip.StateCommon.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelSuperTip.StateCommon.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelTitleControl.StateCommon.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelTitleControl.StateCommon.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelTitlePanel.StateCommon.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelTitlePanel.StateCommon.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelToolTip.StateCommon.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.LabelStyles.LabelToolTip.StateCommon.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.PanelStyles.PanelAlternate.StateCommon.Color1 = System.Drawing.Color.FromArgb(204, 204, 204);
            palette.PanelStyles.PanelAlternate.StateCommon.Color2 = System.Drawing.Color.FromArgb(204, 204, 204);
            palette.PanelStyles.PanelClient.StateCommon.Color1 = System.Drawing.Color.FromArgb(204, 204, 204);
            palette.PanelStyles.PanelClient.StateCommon.Color2 = System.Drawing.Color.FromArgb(204, 204, 204);
            palette.PanelStyles.PanelCommon.StateCommon.Color1 = System.Drawing.Color.Transparent;
            palette.PanelStyles.PanelCommon.StateCommon.Color2 = System.Drawing.Color.Transparent;
            palette.TabStyles.TabCommon.StateSelected.Back.Color1 = System.Drawing.Color.Black;
            palette.TabStyles.TabCommon.StateSelected.Back.Color2 = System.Drawing.Color.Black;
            palette.TabStyles.TabCommon.StateSelected.Back.ColorStyle = (PaletteColorStyle)2;
            palette.TabStyles.TabCommon.StateSelected.Content.LongText.Color1 = System.Drawing.Color.White;
            palette.TabStyles.TabCommon.StateSelected.Content.LongText.Color2 = System.Drawing.Color.White;
            palette.TabStyles.TabCommon.StateSelected.Content.LongText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.TabStyles.TabCommon.StateSelected.Content.ShortText.Color1 = System.Drawing.Color.White;
            palette.TabStyles.TabCommon.StateSelected.Content.ShortText.Color2 = System.Drawing.Color.White;
            palette.TabStyles.TabCommon.StateSelected.Content.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            palette.TabStyles.TabCommon.StateTracking.Back.Color1 = System.Drawing.Color.FromArgb(85, 85, 85);
            palette.TabStyles.TabCommon.StateTracking.Back.Color2 = System.Drawing.Color.FromArgb(85, 85, 85);
            palette.TabStyles.TabCommon.StateTracking.Back.ColorStyle = (PaletteColorStyle)53;
            palette.TabStyles.TabCommon.StateTracking.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(225, 225, 225);
            palette.TabStyles.TabCommon.StateTracking.Content.ShortText.Color2 = System.Drawing.Color.FromArgb(225, 225, 225);
            palette.TabStyles.TabCommon.StateTracking.Content.ShortText.Font = new System.Drawing.Font(StringTable.GetText214(), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            kryptonManager.GlobalPalette = (IPalette)(object)palette;
            kryptonManager.GlobalPaletteMode = (PaletteModeManager)11;
            ((System.Windows.Forms.Control)contentPanel).Controls.Add((System.Windows.Forms.Control)(object)contentGroup);
            ((System.Windows.Forms.Control)contentPanel).Dock = System.Windows.Forms.DockStyle.Fill;
            ((System.Windows.Forms.Control)contentPanel).Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)contentPanel).Name = StringTable.GetText217();
            ((System.Windows.Forms.Control)contentPanel).Padding = new System.Windows.Forms.Padding(20);
            ((VisualPanel)contentPanel).Palette = (IPalette)(object)palette;
            ((VisualPanel)contentPanel).PaletteMode = (PaletteMode)12;
            ((System.Windows.Forms.Control)contentPanel).Size = new System.Drawing.Size(404, 221);
            ((System.Windows.Forms.Control)contentPanel).TabIndex = 1;
            ((System.Windows.Forms.Control)contentGroup).Dock = System.Windows.Forms.DockStyle.Fill;
            ((System.Windows.Forms.Control)contentGroup).Location = new System.Drawing.Point(20, 20);
            ((System.Windows.Forms.Control)contentGroup).Name = StringTable.GetText218();
            ((System.Windows.Forms.Control)((KryptonGroup)contentGroup).Panel).Controls.Add((System.Windows.Forms.Control)(object)mainSplitContainer);
            ((System.Windows.Forms.Control)((KryptonGroup)contentGroup).Panel).Padding = new System.Windows.Forms.Padding(10);
            ((System.Windows.Forms.Control)contentGroup).Size = new System.Drawing.Size(364, 181);
            ((System.Windows.Forms.Control)contentGroup).TabIndex = 2;
            ((System.Windows.Forms.Control)rootSplitContainer).Cursor = System.Windows.Forms.Cursors.Default;
            ((System.Windows.Forms.Control)rootSplitContainer).Dock = System.Windows.Forms.DockStyle.Fill;
            rootSplitContainer.IsSplitterFixed = true;
            ((System.Windows.Forms.Control)rootSplitContainer).Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)rootSplitContainer).Name = StringTable.GetText219();
            rootSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            ((System.Windows.Forms.Control)rootSplitContainer.Panel1).Controls.Add((System.Windows.Forms.Control)(object)titleLayoutPanel);
            ((System.Windows.Forms.Control)rootSplitContainer.Panel2).Controls.Add((System.Windows.Forms.Control)(object)contentPanel);
            ((System.Windows.Forms.Control)rootSplitContainer).Size = new System.Drawing.Size(404, 261);
            rootSplitContainer.SplitterDistance = 40;
            rootSplitContainer.SplitterWidth = 0;
            ((System.Windows.Forms.Control)rootSplitContainer).TabIndex = 1;
            titleLayoutPanel.BackColor = System.Drawing.Color.Black;
            titleLayoutPanel.ColumnCount = 3;
            titleLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10f));
            titleLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 80f));
            titleLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10f));
            titleLayoutPanel.Controls.Add((System.Windows.Forms.Control)closePictureBox, 2, 0);
            titleLayoutPanel.Controls.Add((System.Windows.Forms.Control)titleLabel, 1, 0);
            titleLayoutPanel.Controls.Add((System.Windows.Forms.Control)logoPictureBox, 0, 0);
            titleLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            titleLayoutPanel.Location = new System.Drawing.Point(0, 0);
            titleLayoutPanel.Name = StringTable.GetText220();
            titleLayoutPanel.RowCount = 1;
            titleLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
            titleLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40f));
            titleLayoutPanel.Size = new System.Drawing.Size(404, 40);
            titleLayoutPanel.TabIndex = 0;
            ((System.Windows.Forms.Control)closePictureBox).BackgroundImage = AppResources.redX;
            ((System.Windows.Forms.Control)closePictureBox).BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            ((System.Windows.Forms.Control)closePictureBox).Dock = System.Windows.Forms.DockStyle.Fill;
            ((System.Windows.Forms.Control)closePictureBox).Location = new System.Drawing.Point(366, 3);
            ((System.Windows.Forms.Control)closePictureBox).Name = StringTable.GetText221();
            ((System.Windows.Forms.Control)closePictureBox).Size = new System.Drawing.Size(35, 34);
            ((System.Windows.Forms.Control)closePictureBox).TabIndex = 3;
            ((PictureBox)closePictureBox).TabStop = false;
            ((System.Windows.Forms.Control)closePictureBox).Click += new System.EventHandler(OnCloseClick);
            ((System.Windows.Forms.Control)titleLabel).Dock = System.Windows.Forms.DockStyle.Fill;
            titleLabel.LabelStyle = (LabelStyle)5;
            ((System.Windows.Forms.Control)titleLabel).Location = new System.Drawing.Point(43, 3);
            ((System.Windows.Forms.Control)titleLabel).Name = StringTable.GetText222();
            ((VisualControlBase)titleLabel).Palette = (IPalette)(object)palette;
            ((VisualControlBase)titleLabel).PaletteMode = (PaletteMode)12;
            ((System.Windows.Forms.Control)titleLabel).Size = new System.Drawing.Size(317, 34);
            ((System.Windows.Forms.Control)titleLabel).TabIndex = 2;
            titleLabel.Values.Text = StringTable.GetText223();
            ((System.Windows.Forms.Control)titleLabel).MouseDown += new System.Windows.Forms.MouseEventHandler(OnTitleMouseDown);
            ((System.Windows.Forms.Control)logoPictureBox).BackgroundImage = AppResources.bb_logo;
            ((System.Windows.Forms.Control)logoPictureBox).BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            ((System.Windows.Forms.Control)logoPictureBox).Dock = System.Windows.Forms.DockStyle.Fill;
            ((System.Windows.Forms.Control)logoPictureBox).Location = new System.Drawing.Point(3, 3);
            ((System.Windows.Forms.Control)logoPictureBox).Name = StringTable.GetText224();
            ((System.Windows.Forms.Control)logoPictureBox).Size = new System.Drawing.Size(34, 34);
            ((System.Windows.Forms.Control)logoPictureBox).TabIndex = 1;
            ((PictureBox)logoPictureBox).TabStop = false;
            ((System.Windows.Forms.Control)logoPictureBox).MouseDown += new System.Windows.Forms.MouseEventHandler(OnTitleMouseDown);
            toolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            ((System.Windows.Forms.ContainerControl)this).AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            ((System.Windows.Forms.ContainerControl)this).AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ((System.Windows.Forms.Control)this).AutoSize = true;
            ((System.Windows.Forms.Form)this).ClientSize = new System.Drawing.Size(404, 261);
            ((System.Windows.Forms.Control)this).Controls.Add((System.Windows.Forms.Control)(object)rootSplitContainer);
            ((System.Windows.Forms.Form)this).FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            ((System.Windows.Forms.Form)this).Icon = (System.Drawing.Icon)resources.GetObject(StringTable.GetText225());
            ((System.Windows.Forms.Form)this).MaximizeBox = false;
            ((System.Windows.Forms.Form)this).MinimizeBox = false;
            ((System.Windows.Forms.Control)this).Name = StringTable.GetText226();
            ((KryptonForm)this).Palette = (IPalette)(object)palette;
            ((KryptonForm)this).PaletteMode = (PaletteMode)12;
            ((System.Windows.Forms.Form)this).SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.Windows.Forms.Form)this).StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            ((System.Windows.Forms.Control)this).Text = StringTable.GetText227();
            ((System.Windows.Forms.Form)this).FormClosing += new System.Windows.Forms.FormClosingEventHandler(OnFormClosing);
            ((System.ComponentModel.ISupportInitialize)credentialsSplitContainer.Panel1).EndInit();
            ((System.Windows.Forms.Control)credentialsSplitContainer.Panel1).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)credentialsSplitContainer.Panel2).EndInit();
            ((System.Windows.Forms.Control)credentialsSplitContainer.Panel2).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)credentialsSplitContainer).EndInit();
            ((System.Windows.Forms.Control)credentialsSplitContainer).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)labelsSplitContainer.Panel1).EndInit();
            ((System.Windows.Forms.Control)labelsSplitContainer.Panel1).ResumeLayout(false);
            ((System.Windows.Forms.Control)labelsSplitContainer.Panel1).PerformLayout();
            ((System.ComponentModel.ISupportInitialize)labelsSplitContainer.Panel2).EndInit();
            ((System.Windows.Forms.Control)labelsSplitContainer.Panel2).ResumeLayout(false);
            ((System.Windows.Forms.Control)labelsSplitContainer.Panel2).PerformLayout();
            ((System.ComponentModel.ISupportInitialize)labelsSplitContainer).EndInit();
            ((System.Windows.Forms.Control)labelsSplitContainer).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)inputsSplitContainer.Panel1).EndInit();
            ((System.Windows.Forms.Control)inputsSplitContainer.Panel1).ResumeLayout(false);
            ((System.Windows.Forms.Control)inputsSplitContainer.Panel1).PerformLayout();
            ((System.ComponentModel.ISupportInitialize)inputsSplitContainer.Panel2).EndInit();
            ((System.Windows.Forms.Control)inputsSplitContainer.Panel2).ResumeLayout(false);
            ((System.Windows.Forms.Control)inputsSplitContainer.Panel2).PerformLayout();
            ((System.ComponentModel.ISupportInitialize)inputsSplitContainer).EndInit();
            ((System.Windows.Forms.Control)inputsSplitContainer).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)mainSplitContainer.Panel1).EndInit();
            ((System.Windows.Forms.Control)mainSplitContainer.Panel1).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)mainSplitContainer.Panel2).EndInit();
            ((System.Windows.Forms.Control)mainSplitContainer.Panel2).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)mainSplitContainer).EndInit();
            ((System.Windows.Forms.Control)mainSplitContainer).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)lowerSplitContainer.Panel1).EndInit();
            ((System.Windows.Forms.Control)lowerSplitContainer.Panel1).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)lowerSplitContainer.Panel2).EndInit();
            ((System.Windows.Forms.Control)lowerSplitContainer.Panel2).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)lowerSplitContainer).EndInit();
            ((System.Windows.Forms.Control)lowerSplitContainer).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)optionsSplitContainer.Panel1).EndInit();
            ((System.ComponentModel.ISupportInitialize)optionsSplitContainer.Panel2).EndInit();
            ((System.Windows.Forms.Control)optionsSplitContainer.Panel2).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)optionsSplitContainer).EndInit();
            ((System.Windows.Forms.Control)optionsSplitContainer).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)rememberSplitContainer.Panel1).EndInit();
            ((System.Windows.Forms.Control)rememberSplitContainer.Panel1).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)rememberSplitContainer.Panel2).EndInit();
            ((System.Windows.Forms.Control)rememberSplitContainer.Panel2).ResumeLayout(false);
            ((System.Windows.Forms.Control)rememberSplitContainer.Panel2).PerformLayout();
            ((System.ComponentModel.ISupportInitialize)rememberSplitContainer).EndInit();
            ((System.Windows.Forms.Control)rememberSplitContainer).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)forgotPasswordPictureBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)buttonsSplitContainer.Panel1).EndInit();
            ((System.Windows.Forms.Control)buttonsSplitContainer.Panel1).ResumeLayout(false);
            ((System.Windows.Forms.Control)buttonsSplitContainer.Panel1).PerformLayout();
            ((System.ComponentModel.ISupportInitialize)buttonsSplitContainer.Panel2).EndInit();
            ((System.Windows.Forms.Control)buttonsSplitContainer.Panel2).ResumeLayout(false);
            ((System.Windows.Forms.Control)buttonsSplitContainer.Panel2).PerformLayout();
            ((System.ComponentModel.ISupportInitialize)buttonsSplitContainer).EndInit();
            ((System.Windows.Forms.Control)buttonsSplitContainer).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)contentPanel).EndInit();
            ((System.Windows.Forms.Control)contentPanel).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)contentGroup.Panel).EndInit();
            ((System.Windows.Forms.Control)contentGroup.Panel).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)contentGroup).EndInit();
            ((System.Windows.Forms.Control)contentGroup).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)rootSplitContainer.Panel1).EndInit();
            ((System.Windows.Forms.Control)rootSplitContainer.Panel1).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)rootSplitContainer.Panel2).EndInit();
            ((System.Windows.Forms.Control)rootSplitContainer.Panel2).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)rootSplitContainer).EndInit();
            ((System.Windows.Forms.Control)rootSplitContainer).ResumeLayout(false);
            ((System.Windows.Forms.Control)titleLayoutPanel).ResumeLayout(false);
            ((System.Windows.Forms.Control)titleLayoutPanel).PerformLayout();
            ((System.ComponentModel.ISupportInitialize)closePictureBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)logoPictureBox).EndInit();
            ((System.Windows.Forms.Control)this).ResumeLayout(false);
        }
    }
}
