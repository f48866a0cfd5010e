/*
 * Drives ConnectionForm and LoginForm through reflection, reading private fields with Member and
 * invoking private methods with Call, against a demo sign-in that serves four named servers. Most
 * tests sign in with SignInToDemo, which answers the modal login dialog from a timer. They then
 * open sessions from the available list and wait until the RemoteSessionManager is no longer busy
 * before checking which client processes live or have exited. Other tests send window messages
 * straight to the list boxes, kill a client through its pid file, and check the settings, about
 * and theme code.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.Connections;
using Localization;
using Xunit;

namespace App.Tests
{
    public class FormTests
    {
        /// <summary>
        /// Public and non-public instance members, so private fields and handlers can be reached by
        /// name.
        /// </summary>
        private const BindingFlags Members = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        private static T Member<T>(object target, string name)
        {
            // A wrong name gives a null FieldInfo and so a NullReferenceException; a wrong T gives
            // an InvalidCastException.
            return (T)target.GetType().GetField(name, Members).GetValue(target);
        }

        internal static object Call(object target, string name, params object[] args)
        {
            // GetMethod throws AmbiguousMatchException for an overloaded name, and exceptions from
            // the called method arrive wrapped in TargetInvocationException.
            return target.GetType().GetMethod(name, Members).Invoke(target, args);
        }

        private static string[] Items(ListBox list)
        {
            return list.Items.Cast<object>().Select(item => item.ToString()).ToArray();
        }

        /// <summary>
        /// Runs the form's login with the dialog's "stay signed in" box checked, as a user does.
        /// </summary>
        private static ConnectionForm SignInToDemo()
        {
            // AppSettings.Default is shared across tests, so the stored flag is reset before each
            // sign-in.
            AppSettings.Default.autoLogIn = false;
            ConnectionForm form = new ConnectionForm();
            using (Timer timer = new Timer { Interval = 50 })
            {
                // RunLogin does not return until the dialog is done, so the dialog is answered
                // from these ticks, which run inside its modal message loop.
                timer.Tick += async (sender, e) =>
                {
                    LoginForm dialog = Application.OpenForms.OfType<LoginForm>().FirstOrDefault();
                    if (dialog == null || !dialog.Visible)
                    {
                        // Ticks that come before the dialog is visible do nothing, and the timer
                        // keeps polling every 50 ms.
                        return;
                    }
                    // The timer stops before the await, so a later tick cannot start a second
                    // login.
                    timer.Stop();
                    Member<CheckBox>(dialog, "staySignedInCheckBox").Checked = true;
                    await dialog.LoginAsync();
                };
                timer.Start();
                Assert.Equal("Connected", Call(form, "RunLogin", false).ToString());
            }
            return form;
        }

        /// <summary>
        /// Chooses each name in the available list, as a click does, and waits for the clients.
        /// </summary>
        private static List<RdpConnection> OpenFromAvailableList(ConnectionForm form, params string[] names)
        {
            foreach (string name in names)
            {
                // Selecting the item and calling ConnectSelectedAsync stands in for a click on the
                // row.
                Member<ListBox>(form, "serverListBox").SelectedItem = name;
                ((System.Threading.Tasks.Task)Call(form, "ConnectSelectedAsync")).Wait();
            }
            return WaitForClients(form);
        }

        /// <summary>
        /// Waits until the started clients are running and returns their connections.
        /// </summary>
        private static List<RdpConnection> WaitForClients(ConnectionForm form)
        {
            RemoteSessionManager manager = Member<RemoteSessionManager>(form, "connectionList");
            // SessionTests.WaitFor polls until the manager reports it is no longer busy, so the
            // started clients are running before their connections are read.
            SessionTests.WaitFor(() => !manager.IsBusy());
            return manager.ActiveConnections.ToList();
        }

        [Fact]
        public void DemoSignInFillsTheAvailableList()
        {
            using (ConnectionForm form = SignInToDemo())
            {
                // The demo server list, in this order.
                Assert.Equal(new[] { "Control Room", "Edit Suite", "Studio A", "Studio B" }, Items(Member<ListBox>(form, "serverListBox")));
            }
        }

        [Fact]
        public void SearchFiltersTheAvailableList()
        {
            using (ConnectionForm form = SignInToDemo())
            {
                TextBox search = Member<TextBox>(form, "searchTextBox");
                search.Text = "studio";
                // The filter reads the box's text, "studio", which matches both Studio names
                // regardless of case.
                Call(form, "OnSearchKeyDown", null, new KeyEventArgs(Keys.O));

                Assert.Equal(new[] { "Studio A", "Studio B" }, Items(Member<ListBox>(form, "serverListBox")));

                // A typed key filters on the text that includes it.
                typeof(Control).GetMethod("OnKeyDown", Members).Invoke(search, new object[] { new KeyEventArgs(Keys.B) });
                search.Text = "studio b";
                // The form handles KeyUp with OnSearchKeyDown, so the filter runs on the text that
                // already holds the typed key.
                typeof(Control).GetMethod("OnKeyUp", Members).Invoke(search, new object[] { new KeyEventArgs(Keys.B) });

                Assert.Equal(new[] { "Studio B" }, Items(Member<ListBox>(form, "serverListBox")));
            }
        }

        [Fact]
        public void ChoosingConnectionsOpensThemAndSignOutClosesEveryOne()
        {
            using (ConnectionForm form = SignInToDemo())
            {
                List<RdpConnection> sessions = OpenFromAvailableList(form, "Studio A", "Edit Suite");
                Assert.Equal(new[] { "Studio A", "Edit Suite" }, Items(Member<ListBox>(form, "ConnectedListView")));
                Assert.DoesNotContain("Studio A", Items(Member<ListBox>(form, "serverListBox")));
                Assert.All(sessions, session => Assert.True(session.IsProcessAlive()));

                // The arguments follow the callback shape (name, all, restart, logOut), so all and
                // logOut are true: a sign-out that closes every session.
                Call(form, "ApplyConnectionMode", "", true, false, true);

                Assert.All(sessions, session => Assert.True(session.IsExited()));
                Assert.Empty(Member<List<string>>(form, "ConnectedList"));
            }
        }

        /// <summary>
        /// Hands the list box a window message, as the message loop does.
        /// </summary>
        private static void Send(ListBox list, int message, int wParam, IntPtr lParam)
        {
            // Calling the protected WndProc directly makes the list handle the message at once,
            // without a message loop.
            typeof(ListBox).GetMethod("WndProc", Members).Invoke(list, new object[] { Message.Create(list.Handle, message, (IntPtr)wParam, lParam) });
        }

        /// <summary>
        /// Sends the list box the window messages of a left click on the row.
        /// </summary>
        private static void ClickRow(ListBox list, int row)
        {
            Rectangle item = list.GetItemRectangle(row);
            // The point goes in lParam with y in the high 16 bits and x in the low 16 bits, 5
            // pixels inside the row. A row at X 0, Y 17 gives (22 << 16) | 5.
            IntPtr point = (IntPtr)(((item.Y + 5) << 16) | (item.X + 5));
            Send(list, 0x201, 1, point);
            Send(list, 0x202, 0, point);
        }

        [Fact]
        public void ClickingNamesMovesThemBetweenTheListsInAnyOrder()
        {
            // The last remaining available name.
            using (ConnectionForm form = SignInToDemo())
            {
                ListBox available = Member<ListBox>(form, "serverListBox");
                // Reading Handle creates the window, which GetItemRectangle and WndProc need.
                Assert.NotEqual(IntPtr.Zero, available.Handle);
                Member<TextBox>(form, "searchTextBox").Text = "edit";
                Call(form, "OnSearchKeyDown", null, new KeyEventArgs(Keys.T));
                ClickRow(available, 0);

                Assert.Empty(Items(available));
                Assert.Equal(new[] { "Edit Suite" }, Items(Member<ListBox>(form, "ConnectedListView")));
                WaitForClients(form).Single().CloseProcess();
            }

            // The bottom row, then the top row; then both closed from the connected list, bottom row first.
            using (ConnectionForm form = SignInToDemo())
            {
                ListBox available = Member<ListBox>(form, "serverListBox");
                ListBox connected = Member<ListBox>(form, "ConnectedListView");
                Assert.NotEqual(IntPtr.Zero, available.Handle);
                Assert.NotEqual(IntPtr.Zero, connected.Handle);
                string[] names = Items(available);
                ClickRow(available, names.Length - 1);
                ClickRow(available, 0);

                // With the sorted names, clicking Studio B and then Control Room leaves connected
                // as [Studio B, Control Room] and available as [Edit Suite, Studio A].
                Assert.Equal(new[] { names[3], names[0] }, Items(connected));
                Assert.Equal(new[] { names[1], names[2] }, Items(available));
                List<RdpConnection> sessions = WaitForClients(form);
                // Two Down keys leave the list's position on the bottom row before it is closed.
                Send(connected, 0x100, 0x28, IntPtr.Zero);
                Send(connected, 0x100, 0x28, IntPtr.Zero);
                // Rows are closed bottom first, and the loop pumps events until the connected list
                // has shrunk to row items.
                for (int row = 1; row >= 0; row--)
                {
                    ClickRow(connected, row);
                    // A closed client's name may come back through the ended-session callback.
                    SessionTests.WaitFor(() =>
                    {
                        Application.DoEvents();
                        return connected.Items.Count <= row;
                    });
                    Assert.Equal(row, connected.Items.Count);
                }
                Assert.All(sessions, session => Assert.True(session.IsExited()));
            }
        }

        [Fact]
        public void NamesWithTheStatusSuffixAreClosedAndReturnedUnderTheirPlainName()
        {
            string suffix = StringTable.GetText019();
            using (ConnectionForm form = SignInToDemo())
            {
                List<RdpConnection> sessions = OpenFromAvailableList(form, "Studio A", "Edit Suite");
                List<string> available = Member<List<string>>(form, "AvailableList");
                List<string> connected = Member<List<string>>(form, "ConnectedList");

                // Choosing a suffixed name in the connected list closes its session.
                connected[0] = "Studio A" + suffix;
                Call(form, "BindConnectedLists");
                Member<ListBox>(form, "ConnectedListView").SelectedIndex = 0;
                Call(form, "DisconnectSelected");
                Assert.True(sessions[0].IsExited());

                // A suffixed name of an ended session goes back to the available list plainly.
                Call(form, "RemoveActiveConnection", "Edit Suite" + suffix);
                Assert.Contains("Edit Suite", available);
                Assert.DoesNotContain("Edit Suite" + suffix, available);
                // The session's ConnectionID entry is dropped under the plain name.
                Assert.False(Member<RemoteSessionManager>(form, "connectionList").ConnectionID.ContainsKey("Edit Suite"));
                sessions[1].CloseProcess();
            }
        }

        [Fact]
        public void OnlyTheProcessFileOfTheNamedConnectionIsKilled()
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + StringTable.GetText006();
            Directory.CreateDirectory(folder);
            using (Process client = Process.Start(new ProcessStartInfo("sleep", "30") { UseShellExecute = false }))
            using (ConnectionForm form = new ConnectionForm())
            {
                // The pid file holds the sleep process's id, so the first call, with the shorter
                // name "Studio", must leave it running. The test needs a sleep executable on the
                // path.
                File.WriteAllText(Path.Combine(folder, "Studio B.pid"), client.Id.ToString());
                try
                {
                    Call(form, "KillConnectionProcess", "Studio");
                    Assert.False(client.HasExited);

                    Call(form, "KillConnectionProcess", "Studio B");
                    Assert.True(client.WaitForExit(5000));
                }
                finally
                {
                    // The client is killed if it is still alive and the folder is removed, even
                    // when an assertion fails.
                    if (!client.HasExited)
                    {
                        client.Kill();
                    }
                    Directory.Delete(folder, true);
                }
            }
        }

        [Fact]
        public void EnterInThePasswordBoxStartsNoSecondLoginWhileOneIsPending()
        {
            // A manager with no-op callbacks, enough for LoginForm to be built without a
            // ConnectionForm.
            RemoteSessionManager manager = new RemoteSessionManager(name => { }, (name, index) => { }, () => { }, (name, all, restart, logOut) => { });
            using (LoginForm dialog = new LoginForm(ref manager, false))
            {
                Member<Control>(dialog, "loginButton").Enabled = false;
                // With the login button disabled, Enter starts no login, and ShouldClose is true.
                Call(dialog, "OnPasswordKeyDown", null, new KeyEventArgs(Keys.Return));
                Assert.True(dialog.ShouldClose);

                Member<Control>(dialog, "loginButton").Enabled = true;
                Member<CheckBox>(dialog, "staySignedInCheckBox").Checked = true;
                // With the button enabled and stay signed in checked, Enter completes a login and
                // the dialog stays open.
                Call(dialog, "OnPasswordKeyDown", null, new KeyEventArgs(Keys.Return));
                Assert.False(dialog.ShouldClose);
                Assert.True(dialog.LoginSucceeded);
            }
        }

        [Fact]
        public void MenusWithSeparatorsAreThemedThroughout()
        {
            ToolStripMenuItem nested = new ToolStripMenuItem("nested", null, new ToolStripMenuItem("leaf"));
            nested.DropDownItems.Add(new ToolStripSeparator());
            ToolStripMenuItem file = new ToolStripMenuItem("file", null, new ToolStripSeparator(), nested);
            using (MenuStrip menu = new MenuStrip())
            {
                menu.Items.Add(file);

                // The assertions check a separator at the top level and a separator inside a
                // nested drop-down, so the theme must reach every level.
                ThemeApplier.ApplyThemeToMenuStrip(menu);

                Assert.Equal(ThemeApplier.ThemeColors.Background, file.DropDownItems[0].BackColor);
                Assert.Equal(ThemeApplier.ThemeColors.Foreground, nested.DropDownItems[1].ForeColor);
            }
        }

        [Fact]
        public void ExitClosesEveryConnection()
        {
            using (ConnectionForm form = SignInToDemo())
            {
                List<RdpConnection> sessions = OpenFromAvailableList(form, "Studio A", "Studio B");
                Assert.Equal(2, sessions.Count);

                // Both handler arguments are null, so OnExitClicked must not use them.
                Call(form, "OnExitClicked", null, null);

                Assert.All(sessions, session => Assert.True(session.IsExited()));
                Assert.True(Member<RemoteSessionManager>(form, "connectionList").IsApplicationClosing());
            }
        }

        [Fact]
        public void SettingsAreSavedFromTheViewAndLoadedBackIntoIt()
        {
            using (ConnectionForm form = new ConnectionForm())
            {
                // The field named autoLogInCheckBox carries the SmartSizing setting, as its label
                // in InitializeComponent shows.
                CheckBox smartSizing = Member<CheckBox>(form, "autoLogInCheckBox");
                CheckBox aspectLock = Member<CheckBox>(form, "aspectLockCheck");
                ComboBox resolution = Member<ComboBox>(form, "profileComboBox");
                smartSizing.Checked = true;
                aspectLock.Checked = false;
                resolution.Text = "1280x720";

                Call(form, "OnSettingsSave", null, null);

                Assert.True(AppSettings.Default.SmartSizing);
                Assert.False(AppSettings.Default.AspectLock);
                Assert.Equal("1280x720", AppSettings.Default.WindowResolution);

                // The settings are changed behind the view, so OnSettingsLoad must read
                // AppSettings.Default, not keep the control values.
                AppSettings.Default.SmartSizing = false;
                AppSettings.Default.AspectLock = true;
                AppSettings.Default.WindowResolution = "1920x1080";
                Call(form, "OnSettingsLoad", null, null);

                Assert.False(smartSizing.Checked);
                Assert.True(aspectLock.Checked);
                Assert.Equal("1920x1080", resolution.Text);
            }
        }

        [Fact]
        public void AboutShowsTheProductInfo()
        {
            using (ConnectionForm form = new ConnectionForm())
            {
                Call(form, "OnAboutClick", null, null);

                Assert.Equal(ProductInfo.AssemblyProduct, Member<Label>(form, "messageLabel").Text);
                Assert.Equal(ProductInfo.AssemblyCopyright, Member<Label>(form, "infoLabel").Text);
                // The expected text is the test build's Support metadata, read through
                // ProductInfo.AssemblySupport.
                Assert.Equal("https://localhost/support", Member<LinkLabel>(form, "helpLinkLabel").Text);
            }
        }
    }
}
