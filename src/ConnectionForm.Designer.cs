namespace App.Connections
{
    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.IO.Ports;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using ComponentFactory.Krypton.Docking;
    using ComponentFactory.Krypton.Navigator;
    using ComponentFactory.Krypton.Toolkit;
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Security.Cryptography;
    using System.Timers;
    using System.Windows.Forms;
    using System.Management;
    using System.Net.Http;
    using System.Threading.Tasks;
    using Localization;

    public partial class ConnectionForm : KryptonForm
    {

        private ConnectState RunLogin(bool autoLogin = false)
        {
            ConnectState state = ConnectState.Disconnected;
            try
            {
                LoginContext context = new LoginContext();
                context.Form = this;
                context.LoginDialog = new LoginForm(ref connectionList, autoLogin);
                if (!AppSettings.Default.autoLogIn)
                {
                    context.LoginDialog.StartPosition = FormStartPosition.CenterParent;
                    context.LoginDialog.ShowDialog(this);
                }
                else
                {
                    context.UserName = CredentialProtector.ToPlainString(CredentialProtector.UnprotectToSecureString(AppSettings.Default.EmeraldUserName));
                    context.Password = CredentialProtector.ToPlainString(CredentialProtector.UnprotectToSecureString(AppSettings.Default.password));
                    if (connectionList != null)
                    {
                        if (Task.Run(new Func<Task<bool>>(context.LogInAsync)).Result.Equals(true))
                        {
                            connectState = ConnectState.Connected;
                        }
                    }
                    if (autoLogin)
                    {
                        context.LoginDialog.StartPosition = FormStartPosition.CenterParent;
                    }
                }
                if (context.LoginDialog.ShouldClose)
                {
                    state = ConnectState.Closed;
                }
                else if (context.LoginDialog.LoginSucceeded)
                {
                    ClearConnections(false);
                    RefreshAvailableList(null);
                    if (AppSettings.Default.ActivateAutoLogIn)
                    {
                        ConnectedList.ForEach(OpenConnection);
                        BindAvailableLists();
                    }
                    ResetSearchText();
                    state = ConnectState.Connected;
                }
                else
                {
                    ClearConnections(false);
                    ResetSearchText();
                    state = ConnectState.Disconnected;
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText317() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
            return state;
        }

        private void OnExitClicked(object sender, EventArgs e)
        {
            try
            {
                isRunning = false;
                ExitAsync();
                Close();
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText318() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void ApplyConnectedStatus()
        {
            helpToolTip.SetToolTip(captionLabel, StringTable.GetText319());
            captionLabel.Values.ExtraText = StringTable.GetText320();
            captionLabel.Values.Image = AppResources.connect_small;
        }

        private void ApplyDisconnectedStatus()
        {
            helpToolTip.SetToolTip(captionLabel, StringTable.GetText321());
            captionLabel.Values.ExtraText = StringTable.GetText322();
            captionLabel.Values.Image = AppResources.disconnect_small;
        }

        private void RefreshAvailableList(List<String> filteredList = null)
        {
            if (connectionList == null)
            {
                return;
            }
            try
            {
                if (connectionList.IsBoxillaMode())
                {
                    if (isStarted && filteredList != null)
                    {
                        AvailableList = filteredList;
                        RefreshLists();
                        isStarted = false;
                    }
                    else if (connectionList.Connections != null)
                    {
                        AvailableList = connectionList.Connections;
                        RefreshLists();
                    }
                    serverListBox.Sorted = true;
                    serverListBox.ListBox.Sorted = true;
                }
                else
                {
                    if (connectionList.IsDemoMode())
                    {
                        if (isStarted && filteredList != null)
                        {
                            AvailableList = filteredList;
                            RefreshLists();
                            isStarted = false;
                        }
                        else if (connectionList.Connections != null)
                        {
                            AvailableList = connectionList.Connections;
                            RefreshLists();
                        }
                        serverListBox.Sorted = true;
                        serverListBox.ListBox.Sorted = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText034() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void ClearConnections(bool clearAll = false)
        {
            try
            {
                if (clearAll)
                {
                    connectionList.Connections.Clear();
                    connectionList.ActiveConnections.Clear();
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText323() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void BindAvailableLists()
        {
            serverListBox.DataSource = null;
            ((CurrencyManager)serverListBox.BindingContext[AvailableList]).Refresh();
            serverListBox.DataSource = AvailableList;
            serverListBox.Refresh();
        }

        private void UnbindAvailableList()
        {
            serverListBox.DataSource = null;
            serverListBox.Refresh();
        }

        private void BindConnectedLists()
        {
            ConnectedListView.DataSource = null;
            ((CurrencyManager)ConnectedListView.BindingContext[ConnectedList]).Refresh();
            ConnectedListView.DataSource = ConnectedList;
            ConnectedListView.Refresh();
        }

        private void UnbindConnectedList()
        {
            ConnectedListView.DataSource = null;
            ConnectedListView.Refresh();
        }

        public void AddAvailable(string name)
        {
            if (AvailableList.Contains(name))
            {
                return;
            }
            AvailableList.Add(name);
        }

        public void AddConnected(string name)
        {
            if (ConnectedList.Contains(name))
            {
                return;
            }
            ConnectedList.Add(name);
        }

        public void RemoveAvailable(string name)
        {
            if (AvailableList.Contains(name))
            {
                AvailableList.Remove(name);
            }
        }

        private void RemoveConnected(string name)
        {
            if (ConnectedList.Contains(name))
            {
                ConnectedList.Remove(name);
            }
            if (ConnectedList.Contains(name + StringTable.GetText019()))
            {
                ConnectedList.Remove(name + StringTable.GetText019());
            }
        }

        private void OnAvailableKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                isConnecting = true;
            }
        }

        private void OnConnectedKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                isDisconnecting = true;
            }
        }

        private void OnConnectedClick(object sender, EventArgs e)
        {
            try
            {
                if (isDisconnecting)
                {
                    isDisconnecting = false;
                    return;
                }
                DisconnectSelected();
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText324() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void OnConnectedMouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                DisconnectSelected();
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText325() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void DisconnectSelected()
        {
            try
            {
                if (ConnectedListView.SelectedItem != null)
                {
                    bool[] connectionStatus = new bool[2];
                    if (connectionList.ActiveConnections.Count > 0)
                    {
                        string selected = ConnectedListView.SelectedItem.ToString();
                        int index = selected.IndexOf(StringTable.GetText019());

                        if (index >= 0)
                        {
                            selected = selected.Remove(index, StringTable.GetText019().Length);
                        }
                        if (!connectionList.SaveWindowLayout(selected))
                        {
                            connectionStatus = connectionList.GetConnectionStatus(selected);
                            if (connectionStatus[0])
                            {
                                if (connectionStatus[1])
                                {
                                    this.AddAvailable(selected);
                                    RemoveConnected(selected);
                                    RefreshLists();
                                }
                            }
                            else
                            {
                                this.AddAvailable(selected);
                                RemoveConnected(selected);
                                RefreshLists();
                            }
                        }
                    }
                    else
                    {
                        string name = ConnectedListView.SelectedItem.ToString();
                        this.AddAvailable(name);
                        RemoveConnected(name);
                        RefreshLists();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText326() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void OpenUri(Uri uri)
        {
            try
            {
                Process.Start(uri.ToString());
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText327() + uri.ToString() + StringTable.GetText014() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void ShowAboutInfo()
        {
            try
            {
                messageLabel.Text = ProductInfo.AssemblyProduct;
                hintLabel.Text = String.Format(StringTable.GetText328(), ProductInfo.Version);
                infoLabel.Text = ProductInfo.AssemblyCopyright;
                helpLinkLabel.Text = ProductInfo.AssemblySupport;
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText329() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void OnSupportLinkClick(object sender, EventArgs e)
        {
            try
            {
                helpLinkLabel.LinkVisited = true;
                Process.Start(helpLinkLabel.Text);
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText330() + helpLinkLabel.Text + StringTable.GetText014() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void OnSearchKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                isStarted = true;
                string searchText = searchTextBox.Text.ToUpper();
                List<string> filteredList = new List<string>();
                if (searchText == StringTable.GetText005())
                {
                    filteredList = connectionList.Connections;
                }
                else
                {
                    for (int i = 0; i < connectionList.Connections.Count; i++)
                    {
                        string connectionName = connectionList.Connections[i];
                        if (connectionName.ToUpper().Contains(searchText))
                        {
                            filteredList.Add(connectionName);
                        }
                    }
                }
                this.ClearConnections(false);
                this.RefreshAvailableList(filteredList);
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText331() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void ResetSearchText()
        {
            try
            {
                searchTextBox.Text = StringTable.GetText005();
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText332() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void ShowBoxillaAddress()
        {
            try
            {
                pathTextBox.Text = CredentialProtector.ToPlainString(CredentialProtector.UnprotectToSecureString(AppSettings.Default.BoxillaIPAddress));
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText333() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void OnMenuOpening(object sender, EventArgs e)
        {
            try
            {
                connectedLabel.Values.Image = AppResources.menuClicked;
                trayMenuStrip.Show(Cursor.Position);
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText334() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void OnMenuClosed(object sender, ToolStripDropDownClosingEventArgs e)
        {
            try
            {
                connectedLabel.Values.Image = AppResources.Menu;
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText335() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void OnSettingsLoad(object sender, EventArgs e)
        {
            try
            {
                LoadSettingsToView();
                ShowBoxillaAddress();
                this.SetPanelVisibilityDeferred(false, true, false, true, false);
                if (connectionList.IsBoxillaMode())
                {
                    this.SetPanelVisibilityDeferred(false, true, true, true, false);
                }
                else if (connectionList.IsDemoMode())
                {
                    this.SetPanelVisibilityDeferred(false, true, true, true, false);
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText336() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void LoadSettingsToView()
        {
            try
            {
                if (AppSettings.Default.SmartSizing)
                {
                    autoLogInCheckBox.Checked = true;
                }
                else
                {
                    autoLogInCheckBox.Checked = false;
                }
                if (AppSettings.Default.AspectLock)
                {
                    aspectLockCheck.Checked = true;
                }
                else
                {
                    aspectLockCheck.Checked = false;
                }
                if (AppSettings.Default.ConnectionLaunchMsg)
                {
                    autoConnectCheckBox.Checked = true;
                }
                else
                {
                    autoConnectCheckBox.Checked = false;
                }
                profileComboBox.Text = AppSettings.Default.WindowResolution;
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText337() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void OnSettingsSave(object sender, EventArgs e)
        {
            bool returnToList = true;
            try
            {
                if (autoLogInCheckBox.Checked)
                {
                    AppSettings.Default.SmartSizing = true;
                }
                else
                {
                    AppSettings.Default.SmartSizing = false;
                }
                if (aspectLockCheck.Checked)
                {
                    AppSettings.Default.AspectLock = true;
                }
                else
                {
                    AppSettings.Default.AspectLock = false;
                }
                AppSettings.Default.WindowResolution = profileComboBox.Text;
                AppSettings.Default.Save();
                if (returnToList)
                {
                    AppSettings.Default.Save();
                    this.SetPanelVisibilityDeferred(true, false, false, false, false);
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText338() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void OnRefreshListClick(object sender, EventArgs e)
        {
            try
            {
                this.SetPanelVisibilityDeferred(true, false, false, false, false);
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText339() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void OnReloadClick(object sender, EventArgs e)
        {
            try
            {
                this.SetPanelVisibilityDeferred(true, false, false, false, false);
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText340() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void OnAboutClick(object sender, EventArgs e)
        {
            try
            {
                ShowAboutInfo();
                this.SetPanelVisibilityDeferred(false, false, false, false, true);
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText341() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void OnBackgroundImageClick(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                this.menuBar.BackgroundImage = AppResources.menuClicked;
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText342() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void OnMinimizeClick(object sender, EventArgs e)
        {
            try
            {
                WindowState = FormWindowState.Minimized;
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText343() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void OnEmptyClick(object sender, EventArgs e)
        {
        }

        private void OnExitMenuClick(object sender, EventArgs e)
        {
            try
            {
                isRunning = false;
                ExitAsync();
                Close();
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText344() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void OnCloseMenuClick(object sender, EventArgs e)
        {
            try
            {
                isRunning = false;
                ExitAsync();
                Close();
            }
            catch (Exception ex) {
                Logger.AppLogger.Error(StringTable.GetText344() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                Logger.AppLogger.Info(StringTable.GetText345());
                Thread.Sleep(500);
                isClosing = true;
            }
            catch (Exception ex) {
                Logger.AppLogger.Error(StringTable.GetText346() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        public void OnConnectionProcessEnded(string name)
        {
            try
            {
                if (!IsDisposed && !isClosing && !isPaused)
                {
                    if (InvokeRequired)
                    {
                        StatusMessageDelegate handler = RemoveActiveConnection;
                        Invoke(handler, name);
                    }
                    else
                    {
                        this.RemoveActiveConnection(name);
                    }
                }
            }
            catch (Exception ex) {
                Logger.AppLogger.Error(StringTable.GetText347() + name + StringTable.GetText028() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        public void PostKillConnectionProcess(string name)
        {
            try
            {
                if (!IsDisposed && !isClosing && !isPaused)
                {
                    if (InvokeRequired)
                    {
                        StatusMessageDelegate handler = KillConnectionProcess;
                        Invoke(handler, name);
                    }
                    else
                    {
                        this.KillConnectionProcess(name);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText347() + name + StringTable.GetText028() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void RemoveActiveConnection(string name)
        {
            try
            {
                int index = name.IndexOf(StringTable.GetText019());

                if (index >= 0)
                {
                    name = name.Remove(index, StringTable.GetText019().Length);
                }
                for (int i = 0; i < connectionList.ActiveConnections.Count; i++)
                {
                    if (connectionList.ActiveConnections[i].ConnectionName.Equals(name) || connectionList.ActiveConnections[i].ConnectionName.Equals(name + StringTable.GetText019()))
                    {
                        connectionList.ActiveConnections.RemoveAt(i);
                        break;
                    }
                }
                this.AddAvailable(name);
                RemoveConnected(name);
                RefreshLists();
                if (connectionList.IsBoxillaMode() && !connectionList.IsSharedSession())
                {
                    CheckConnectionBlocking(name);
                }
                connectionList.NumConnections--;
                connectionList.ConnectionID.Remove(name);
                if (isPaused)
                {
                    this.UnbindConnectedList();
                }
            }
            catch (Exception ex) {
                Logger.AppLogger.Error(StringTable.GetText348() + name + StringTable.GetText028() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void KillConnectionProcess(string name)
        {
            string[] files = System.IO.Directory.GetFiles(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + StringTable.GetText006());
            Process[] processes = Process.GetProcesses();
            Logger.AppLogger.Info(StringTable.GetText349() + name + StringTable.GetText350());

            foreach (string file in files)
            {
                Console.WriteLine(System.IO.Path.GetFileName(file));
                if (System.IO.Path.GetFileNameWithoutExtension(file).Equals(name))
                {
                    int processId = int.Parse(System.IO.File.ReadAllText(file));
                    foreach (Process process in processes)
                    {
                        if (process.Id.Equals(processId))
                        {
                            process.Kill();
                            if (System.IO.File.Exists(file))
                            {
                                System.IO.File.Delete(file);
                            }
                            return;
                        }
                    }
                }
            }
        }

        public bool CheckConnectionBlocking(string name)
        {
            ConnectionValidator validator = new ConnectionValidator();
            validator.Form = this;
            validator.userName = name;
            return Task.Run(new Func<Task<bool>>(validator.ValidateAsync)).Result;
        }

        public void PostConnectionUpdate(string name, int reconnectAttempt)
        {
            try
            {
                if (!IsDisposed && !isClosing && !isPaused)
                {
                    if (InvokeRequired)
                    {
                        ConnectionUpdateDelegate handler = this.ApplyConnectionUpdateAsync;
                        BeginInvoke(handler, name, reconnectAttempt);
                    }
                    else
                    {
                        this.ApplyConnectionUpdateAsync(name, reconnectAttempt);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText351() + reconnectAttempt.ToString() + StringTable.GetText352() + name + StringTable.GetText353() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void ScheduleRefresh()
        {
            try
            {
                if (!IsDisposed && !isClosing && !isPaused)
                {
                    if (InvokeRequired)
                    {
                        RefreshHandler handler = RefreshViewAsync;
                        BeginInvoke(handler);
                    }
                    else
                    {
                        this.RefreshViewAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText354() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        public void RefreshLists()
        {
            try
            {
                if (InvokeRequired)
                {
                    RefreshListsHandler handler = RefreshListsCore;
                    BeginInvoke(handler);
                }
                else
                {
                    this.RefreshListsCore();
                }
            }
            catch (Exception ex) {
                Logger.AppLogger.Error(StringTable.GetText355() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void RefreshListsCore()
        {
            try
            {
                this.BindConnectedLists();
                this.BindAvailableLists();
            }
            catch (Exception ex) {
                Logger.AppLogger.Error(StringTable.GetText355() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void ClearConnectedListDeferred()
        {
            try
            {
                if (InvokeRequired)
                {
                    ClearConnectedDelegate handler = ClearConnectedListCore;
                    BeginInvoke(handler);
                }
                else
                {
                    this.ClearConnectedListCore();
                }
            }
            catch (Exception ex) {
                Logger.AppLogger.Error(StringTable.GetText356() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void ClearConnectedListCore()
        {
            try
            {
                this.UnbindAvailableList();
                this.UnbindConnectedList();
                ConnectedList.Clear();
            }
            catch (Exception ex) {
                Logger.AppLogger.Error(StringTable.GetText357() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void SetConnectedIconDeferred(bool connected)
        {
            try
            {
                if (InvokeRequired)
                {
                    ConnectedIconDelegate handler = SetConnectedIcon;
                    BeginInvoke(handler, connected);
                }
                else
                {
                    this.SetConnectedIcon(connected);
                }
            }
            catch (Exception ex) {
                Logger.AppLogger.Error(StringTable.GetText358() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void SetConnectedIcon(bool connected)
        {
            try
            {
                if (connected)
                {
                    this.ApplyConnectedStatus();
                }
                else
                {
                    this.ApplyDisconnectedStatus();
                }
            }
            catch (Exception ex) {
                Logger.AppLogger.Error(StringTable.GetText359() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void RunBackgroundLoopDeferred()
        {
            try
            {
                if (InvokeRequired)
                {
                    ApplySettingsDelegate handler = RunBackgroundLoopAsync;
                    BeginInvoke(handler);
                }
                else
                {
                    this.RunBackgroundLoopAsync();
                }
            }
            catch (Exception ex) {
                Logger.AppLogger.Error(StringTable.GetText360() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void SetPanelVisibilityDeferred(bool showLists, bool showSettings, bool showAddress, bool showReload, bool showAbout)
        {
            try
            {
                if (InvokeRequired)
                {
                    PanelVisibilityDelegate handler = this.SetPanelVisibility;
                    BeginInvoke(handler, showLists, showSettings, showAddress, showReload, showAbout);
                }
                else
                {
                    this.SetPanelVisibility(showLists, showSettings, showAddress, showReload, showAbout);
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText360() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private void SetPanelVisibility(bool showLists, bool showSettings, bool showAddress, bool showReload, bool showAbout)
        {
            listsPage.Visible = showLists;
            settingsPage.Visible = showSettings;
            addressPage.Visible = showAddress;
            reloadPage.Visible = showReload;
            aboutPage.Visible = showAbout;
        }

        public void ApplyConnectionMode(string name, bool disconnectAll, bool restart, bool logOut)
        {
            try
            {
                if (disconnectAll)
                {
                    this.SetConnectedIconDeferred(false);
                    isPaused = true;
                    connectionList.CloseAllConnections();
                    connectionList.NumConnections = 1;
                    connectionList.ConnectionID.Clear();
                    ClearConnectedListDeferred();
                    connectionList.RefreshConnections();
                }
                else if (name == StringTable.GetText005())
                {
                    this.SetConnectedIconDeferred(false);
                    connectionList.CloseAllConnections();
                    connectionList.NumConnections = 1;
                    connectionList.ConnectionID.Clear();
                    ClearConnectedListDeferred();
                    connectionList.RefreshConnections();
                }
                else
                {
                    connectionList.SaveWindowLayout(name);
                    connectionList.ConnectionID.Remove(name);
                }
                if (logOut)
                {
                    connectionList.ResetSession();
                    connectionList.Boxilla.LogOut();
                    connectionList.RefreshConnections();
                }
                if (restart && this.isRunning)
                {
                    isWaiting = false;
                    this.isRunning = restart;
                    this.RunBackgroundLoopDeferred();
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText361() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }
    }
}
