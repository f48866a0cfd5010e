/*
 * Holds the main window's state and builds its whole interface in code: a menu bar, a tray menu
 * and five stacked pages, with the lists page shown first. The constructor gives four of the
 * form's methods to a RemoteSessionManager as callbacks. Showing the window starts a background
 * loop that configures the server from the saved address, runs the login and then checks the open
 * connections every 30 seconds. The boolean flags and loopGeneration are shared between that loop
 * and the event handlers, and loopGeneration lets a newer loop end an older one.
 */
using ComponentFactory.Krypton.Toolkit;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Localization;

namespace App.Connections
{
    /// <summary>
    /// The main window's fields, controls, constructor and background loop.
    /// </summary>
    public partial class ConnectionForm : KryptonForm
    {
        #region types

        /// <summary>
        /// Bundles the form, the login dialog and the typed credentials; LogInAsync forwards them
        /// to the form's connectionList, so Form must be set before it is called.
        /// </summary>
        private sealed class LoginContext
        {
            public ConnectionForm Form;
            public LoginForm LoginDialog;
            public string UserName;
            public string Password;

            internal async Task<bool> LogInAsync()
            {
                return await Form.connectionList.LoginAsync(UserName, Password);
            }
        }

        #endregion types

        #region fields

        // Time between two checks of the open connections.
        private const int MonitorInterval = 30000;

        /// <summary>
        /// Static, so one counter is shared by every form; IsCpuIdle creates it on its first call.
        /// </summary>
        private static PerformanceCounter cpuCounter;

        private RemoteSessionManager connectionList;
        /// <summary>
        /// Names for the two list boxes: AvailableList backs serverListBox and ConnectedList backs
        /// ConnectedListView, as the tests read them.
        /// </summary>
        private List<string> AvailableList = new List<string>();
        private List<string> ConnectedList = new List<string>();
        private ConnectState connectState = ConnectState.None;
        private bool isRunning;
        private bool isPaused;
        private bool isClosing;
        private bool isStarted;
        private bool isConnecting;
        private bool isDisconnecting;
        private bool isWaiting;
        /// <summary>
        /// Each RunBackgroundLoopAsync call raises this and keeps its own copy. A loop runs only
        /// while the two match, so starting a new loop stops the old one at its next check.
        /// </summary>
        private int loopGeneration;

        private Panel listsPage;
        private Panel settingsPage;
        private Panel addressPage;
        private Panel reloadPage;
        private Panel aboutPage;
        private KryptonListBox serverListBox;
        private KryptonListBox ConnectedListView;
        private KryptonLabel captionLabel;
        private KryptonLabel connectedLabel;
        private ToolTip helpToolTip;
        private KryptonTextBox searchTextBox;
        private KryptonTextBox pathTextBox;
        private Label messageLabel;
        private Label hintLabel;
        private Label infoLabel;
        private LinkLabel helpLinkLabel;
        private ContextMenuStrip trayMenuStrip;
        private MenuStrip menuBar;
        private KryptonCheckBox autoLogInCheckBox;
        private KryptonCheckBox aspectLockCheck;
        private KryptonCheckBox autoConnectCheckBox;
        private KryptonComboBox profileComboBox;

        #endregion fields

        private ConnectState CurrentState
        {
            get { return connectState; }
            set { connectState = value; }
        }

        public ConnectionForm()
        {
            // The manager reports back through these four methods of this form, so it is created
            // before the controls are built.
            connectionList = new RemoteSessionManager(OnConnectionProcessEnded, PostConnectionUpdate, ScheduleRefresh, ApplyConnectionMode);
            InitializeComponent();
            isRunning = true;
            // The background loop starts only when the window is first shown, through
            // RunBackgroundLoopDeferred.
            Shown += (sender, e) => RunBackgroundLoopDeferred();
        }

        /// <summary>
        /// True while the processor load stays below half.
        /// </summary>
        public static bool IsCpuIdle()
        {
            try
            {
                if (cpuCounter == null)
                {
                    cpuCounter = new PerformanceCounter("Processor", "% Processor Time", "_Total");
                }
                // A rate counter's first NextValue returns 0, so the first call always reports
                // idle; later calls measure the load since the previous call.
                return cpuCounter.NextValue() < 50;
            }
            catch (Exception)
            {
                // Any failure, such as a missing counter category, counts as idle rather than
                // blocking the caller.
                return true;
            }
        }

        /// <summary>
        /// Every menu item and button takes its handler's name as its text through nameof, so the
        /// first File item reads "OnSettingsLoad". Controls are added bottom-first, so menuBar,
        /// added last, docks at the very top.
        /// </summary>
        private void InitializeComponent()
        {
            Text = ProductInfo.AssemblyProduct;
            ClientSize = new Size(420, 520);
            FormClosing += OnFormClosing;

            menuBar = new MenuStrip();
            ToolStripMenuItem fileMenu = new ToolStripMenuItem(nameof(menuBar));
            fileMenu.DropDownItems.Add(nameof(OnSettingsLoad), null, OnSettingsLoad);
            fileMenu.DropDownItems.Add(nameof(OnRefreshListClick), null, OnRefreshListClick);
            fileMenu.DropDownItems.Add(nameof(OnAboutClick), null, OnAboutClick);
            fileMenu.DropDownItems.Add(nameof(OnMinimizeClick), null, OnMinimizeClick);
            fileMenu.DropDownItems.Add(nameof(OnExitMenuClick), null, OnExitMenuClick);
            menuBar.Items.Add(fileMenu);
            menuBar.ItemClicked += OnBackgroundImageClick;

            trayMenuStrip = new ContextMenuStrip();
            trayMenuStrip.Items.Add(nameof(OnMinimizeClick), null, OnMinimizeClick);
            trayMenuStrip.Items.Add(nameof(OnCloseMenuClick), null, OnCloseMenuClick);
            trayMenuStrip.Items.Add(nameof(OnEmptyClick), null, OnEmptyClick);
            trayMenuStrip.Closing += OnMenuClosed;

            helpToolTip = new ToolTip();
            captionLabel = new KryptonLabel { Dock = DockStyle.Top, AutoSize = false, Height = 24 };
            connectedLabel = new KryptonLabel { Dock = DockStyle.Top, AutoSize = false, Height = 24 };
            connectedLabel.Values.Image = AppResources.Menu;
            connectedLabel.Click += OnMenuOpening;
            KryptonButton exitButton = new KryptonButton { Dock = DockStyle.Bottom };
            exitButton.Values.Text = nameof(OnExitClicked);
            exitButton.Click += OnExitClicked;

            // First page: search and the available and connected lists.
            searchTextBox = new KryptonTextBox { Dock = DockStyle.Top };
            searchTextBox.KeyUp += OnSearchKeyDown;
            serverListBox = new KryptonListBox { Dock = DockStyle.Top, Height = 200 };
            serverListBox.Click += OnAvailableClick;
            serverListBox.KeyDown += OnAvailableKeyDown;
            serverListBox.KeyDown += (sender, e) => { if (isConnecting) OnAvailableClick(sender, e); };
            ConnectedListView = new KryptonListBox { Dock = DockStyle.Top, Height = 200 };
            ConnectedListView.Click += OnConnectedClick;
            ConnectedListView.KeyDown += OnConnectedKeyDown;
            listsPage = NewPage(ConnectedListView, serverListBox, searchTextBox);

            // Second page: the settings.
            autoLogInCheckBox = new KryptonCheckBox { Dock = DockStyle.Top };
            autoLogInCheckBox.Values.Text = nameof(AppSettings.SmartSizing);
            aspectLockCheck = new KryptonCheckBox { Dock = DockStyle.Top };
            aspectLockCheck.Values.Text = nameof(AppSettings.AspectLock);
            autoConnectCheckBox = new KryptonCheckBox { Dock = DockStyle.Top };
            autoConnectCheckBox.Values.Text = nameof(AppSettings.ConnectionLaunchMsg);
            profileComboBox = new KryptonComboBox { Dock = DockStyle.Top };
            KryptonButton saveButton = new KryptonButton { Dock = DockStyle.Top };
            saveButton.Values.Text = nameof(OnSettingsSave);
            saveButton.Click += OnSettingsSave;
            settingsPage = NewPage(saveButton, profileComboBox, autoConnectCheckBox, aspectLockCheck, autoLogInCheckBox);

            // Third page: the server address.
            pathTextBox = new KryptonTextBox { Dock = DockStyle.Top, ReadOnly = true };
            addressPage = NewPage(pathTextBox);

            // Fourth page: back to the lists.
            KryptonButton reloadButton = new KryptonButton { Dock = DockStyle.Top };
            reloadButton.Values.Text = nameof(OnReloadClick);
            reloadButton.Click += OnReloadClick;
            reloadPage = NewPage(reloadButton);

            // Fifth page: about and the support link.
            messageLabel = new Label { Dock = DockStyle.Top };
            hintLabel = new Label { Dock = DockStyle.Top };
            infoLabel = new Label { Dock = DockStyle.Top };
            helpLinkLabel = new LinkLabel { Dock = DockStyle.Top };
            helpLinkLabel.Click += OnSupportLinkClick;
            KryptonButton backButton = new KryptonButton { Dock = DockStyle.Top };
            backButton.Values.Text = nameof(OnReloadClick);
            backButton.Click += OnReloadClick;
            aboutPage = NewPage(backButton, helpLinkLabel, infoLabel, hintLabel, messageLabel);

            Controls.AddRange(new Control[] { aboutPage, reloadPage, addressPage, settingsPage, listsPage, exitButton, connectedLabel, captionLabel, menuBar });
            MainMenuStrip = menuBar;
            SetPanelVisibility(true, false, false, false, false);
            ApplyDisconnectedStatus();
        }

        /// <summary>
        /// WinForms docks the last child first, so the last argument appears at the top. On the
        /// lists page, searchTextBox sits above serverListBox, which sits above ConnectedListView.
        /// The page height is the sum of the children's heights, for example 200 + 200 + the text
        /// box height.
        /// </summary>
        private static Panel NewPage(params Control[] controls)
        {
            Panel page = new Panel { Dock = DockStyle.Top };
            page.Controls.AddRange(controls);
            page.Height = controls.Sum(control => control.Height);
            return page;
        }

        private async void OnAvailableClick(object sender, EventArgs e)
        {
            // Clearing isConnecting first means the serverListBox KeyDown handler, which calls
            // this method only while the flag is set, does not connect again.
            isConnecting = false;
            await ConnectSelectedAsync();
        }

        /// <summary>
        /// Configure the server from the saved address, sign in, then check the connections
        /// while running. Because this is async void, the try block must catch everything.
        /// </summary>
        private async void RunBackgroundLoopAsync()
        {
            // The pre-increment makes this loop the newest one; any older loop sees the mismatch
            // and leaves its while.
            int generation = ++loopGeneration;
            try
            {
                string address = CredentialProtector.ToPlainString(CredentialProtector.UnprotectToSecureString(AppSettings.Default.BoxillaIPAddress));
                // An empty saved address skips server configuration, but the login still runs.
                if (!string.IsNullOrEmpty(address))
                {
                    await connectionList.ConnectWithLicenseAsync(address, 0, false);
                }
                isPaused = false;
                CurrentState = RunLogin(AppSettings.Default.autoLogIn);
                SetConnectedIcon(CurrentState == ConnectState.Connected);
                // A Closed login ends the app: isRunning is cleared and the form closes before any
                // polling.
                if (CurrentState == ConnectState.Closed)
                {
                    isRunning = false;
                    Close();
                    return;
                }
                // Both conditions are checked again after the 30 second wait, so a stop or a newer
                // loop during the delay skips MonitorConnectionsAsync.
                while (isRunning && generation == loopGeneration)
                {
                    isWaiting = true;
                    await Task.Delay(MonitorInterval);
                    isWaiting = false;
                    if (isRunning && generation == loopGeneration && connectionList.IsBoxillaMode())
                    {
                        await MonitorConnectionsAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText360() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void RefreshViewAsync()
        {
            RefreshConnectionsAsync();
        }

        /// <summary>
        /// Steps run in this order: pause, mark the manager as closing, log out when IsBoxillaMode
        /// holds, then close every connection. A failure is only logged.
        /// </summary>
        private async void ExitAsync()
        {
            try
            {
                isPaused = true;
                connectionList.MarkApplicationClosing();
                if (connectionList.IsBoxillaMode())
                {
                    await connectionList.LogoutAsync();
                }
                connectionList.CloseAllConnections();
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText318() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private async void OpenConnection(string name)
        {
            // The name leaves the available list and the lists refresh only when ConnectAsync
            // reports success; a failed connect leaves both unchanged.
            if (await connectionList.ConnectAsync(name))
            {
                RemoveAvailable(name);
                RefreshLists();
            }
        }
    }
}
