using Localization;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace App.Connections
{
    /// <summary>
    /// Keeps the connection list taken from the server session or the demo settings, and the live
    /// RdpConnection objects with their GUIDs and heartbeat counts. It also keeps a separate miss
    /// count for the server connectivity check. Every server call goes through SessionManager with
    /// the sessionId created in the constructor.
    /// </summary>
    public class RemoteSessionManager
    {
        #region Parameters
        // handed to each new connection; told the connection name when its client process ends
        private Callbacks.TextCallback ProcessEnded;

        // handed to each new connection; told the connection name and index when a heartbeat is due
        private Callbacks.TextIndexCallback HeartbeatDue;

        // retries Boxilla API server connections
        private Callbacks.ActionCallback RetryBoxillaAPI;

        // closes connections
        private Callbacks.TextFlagsCallback CloseConnection;

        // Boxilla partner
        private SessionManager _partner;

        // List of usernames
        private List<string> _connections;

        // List of threads handling heartbeats
        private List<RdpConnection> _activeConnections;

        // Demo Mode object
        private ConnectionSettings _demoMode;

        // List of DemoLinks
        private List<Uri> _demoLinks;

        // identifies if tasks are associated with a user
        public Guid sessionId;

        // Boxilla username
        private string _username;

        // flag for enabling/disabling mode
        private bool _testMode;

        // set when session is inactive
        private bool _inactivityReached;

        // set when closing the application
        private bool _closingApplication;

        // number of available connections
        private int _licenseCount;

        // maximum number of connections allowed
        private int _maxConnections;

        // track number of created connections
        private int _numConnections;

        // threshold number of missed heartbeats
        private int _maxMisses;

        // track ids against usernames
        private Dictionary<string, Guid> _lookup;

        // track heartbeat threads
        private List<Task> _tasks;

        // count the number of missed heartbeats
        private int _missCount;

        #region Constants
        /// <summary>
        /// Maximum number of simultaneous connections.
        /// </summary>
        private static int maxConnections = 9;

        // missed heartbeats threshold
        public int defaultMissedHeartbeats = 4;

        // starting number of connections for new license
        private static int numConnections = 1;
        #endregion  Constants
        #endregion Parameters

        /// <summary>
        /// BoundsInt must match the Win32 RECT layout, four 32-bit ints in Left, Top, Right, Bottom
        /// order, for GetWindowRect to fill it. SetLastError lets Marshal.GetLastWin32Error report
        /// why a call returned false.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool GetWindowRect(IntPtr hWnd, ref BoundsInt lpRect);

        // container current cert
        private static X509Certificate2 currentCertificate = new X509Certificate2();

        #region Properties
        public SessionManager Boxilla
        {
            get { return this._partner; }
            private set { this._partner = value; }
        }

        public List<string> Connections
        {
            get { return this._connections; }
            private set { this._connections = value; }
        }

        public List<RdpConnection> ActiveConnections
        {
            get { return this._activeConnections; }
            private set { this._activeConnections = value; }
        }

        public ConnectionSettings DemoMode
        {
            get { return this._demoMode; }
            private set { this._demoMode = value; }
        }

        public List<Uri> DemoLinks
        {
            get { return this._demoLinks; }
            private set { this._demoLinks = value; }
        }

        public string Username
        {
            get { return this._username; }
            private set { this._username = value; }
        }

        public bool TestMode
        {
            get { return this._testMode; }
            set { this._testMode = value; }
        }

        public bool InactivityReached
        {
            get { return this._inactivityReached; }
            private set { this._inactivityReached = value; }
        }

        public bool ClosingApplication
        {
            get { return this._closingApplication; }
            private set { this._closingApplication = value; }
        }

        public int LicenseCount
        {
            get { return this._licenseCount; }
            private set { this._licenseCount = value; }
        }

        public int MaxConnections
        {
            get { return this._maxConnections; }
            private set { this._maxConnections = value; }
        }

        public int NumConnections
        {
            get { return this._numConnections; }
            set { this._numConnections = value; }
        }

        public int MaxMissedHeartbeats
        {
            get { return this._maxMisses; }
            private set { this._maxMisses = value; }
        }

        /// <summary>
        /// Replacing this dictionary from outside changes what GetConnectionId and the connect
        /// methods read and add to.
        /// </summary>
        public Dictionary<string, Guid> ConnectionID
        {
            get { return this._lookup; }
            set { this._lookup = value; }
        }

        private List<Task> Tasks
        {
            get { return this._tasks; }
            set { this._tasks = value; }
        }
        #endregion Properties

        #region Constructors
        public RemoteSessionManager(Callbacks.TextCallback processEnded, Callbacks.TextIndexCallback heartbeatDue, Callbacks.ActionCallback RBC, Callbacks.TextFlagsCallback CC)
        {
            // This must run before SessionManager is built below, because it replaces the static
            // currentCertificate that is handed to it. With null bytes the previous static value
            // is kept.
            this.LoadRootCertificate(AppResources.restrictedRootCA);

            // There is one sessionId per instance. It is passed to SessionManager and to every
            // server call, and ResetState does not renew it.
            this.sessionId = System.Guid.NewGuid();
            this._partner = new SessionManager(RBC, CC, this.sessionId, currentCertificate);
            this._connections = new List<string>();
            this._activeConnections = new List<RdpConnection>();
            this._demoMode = new ConnectionSettings();
            this._demoLinks = new List<Uri>();
            this._lookup = new Dictionary<string, Guid>();
            this._tasks = new List<Task>();

            this._testMode = false;
            this._licenseCount = 0;
            this._closingApplication = false;
            this._maxConnections = maxConnections;
            this._numConnections = numConnections;
            // The initializer of defaultMissedHeartbeats runs before this body. A change to that
            // field after construction reaches MaxMissedHeartbeats only through ResetState.
            this._maxMisses = this.defaultMissedHeartbeats;

            this.ProcessEnded = processEnded;
            this.HeartbeatDue = heartbeatDue;
            this.RetryBoxillaAPI = RBC;
            this.CloseConnection = CC;
        }
        #endregion Constructors

        #region Connection
        #region Async
        /// <summary>
        /// Begin the connection establishment process.
        /// </summary>
        /// <param name="username">The PC user name for which a connection is to be created.</param>
        /// <returns>true - success; false - failure</returns>
        public async Task<bool> ConnectAsync(string username)
        {
            bool connectionCode = false;
            bool connectionExists = false;
            try
            {
                // A new RdpConnection is made for each attempt. If the gate below refuses, it is
                // never added to any list.
                RdpConnection controls = new RdpConnection(this.ProcessEnded, this.HeartbeatDue);
                if (DemoMode.Demo)
                {
                    // One index reads every per-connection DemoMode array, so those arrays must
                    // stay the same length and order. An index out of range in any of them throws,
                    // and the catch returns false.
                    int index = DemoMode.FindConnectionIndex(username);
                    controls.SetConnectionName(username);
                    controls.SetConnectionIp(DemoMode.IPAddresses[index]);
                    controls.SetDemoMode(true);

                    ConnectionData conSpec = new ConnectionData();
                    SessionConfig cpParams = new SessionConfig();
                    // Demo mode forces the count to 10 so the gate below passes, and LicenseCount
                    // keeps that value afterwards.
                    LicenseCount = 10;
                    conSpec.ConnectionName = username;
                    conSpec.ConnectionIP = DemoMode.IPAddresses[index];
                    conSpec.LicenseCount = LicenseCount;
                    conSpec.ConnectionParams = cpParams;
                    conSpec.ConnectionParams.Username = DemoMode.Username[index];
                    conSpec.ConnectionParams.Password = DemoMode.Password[index];
                    conSpec.ConnectionParams.ExtendDesktop = DemoMode.ExtendDesktop[index];
                    conSpec.ConnectionParams.ConnectionType = DemoMode.ConnectionTypes[index];
                    conSpec.ConnectionParams.ViewOnly = DemoMode.ViewOnlyMode[index];
                    if (DemoMode.SharedMode[index])
                        conSpec.ConnectionParams.Mode = ToggleState.Shared;
                    else
                        conSpec.ConnectionParams.Mode = ToggleState.Private;
                    conSpec.ConnectionParams.NetworkLevelAuth = StringTable.GetText181();
                    conSpec.ConnectionParams.Persistent = StringTable.GetText182();
                    conSpec.ConnectionParams.USBR = StringTable.GetText182();
                    conSpec.ConnectionParams.Port = DemoMode.Port[index];
                    conSpec.ConnectionParams.Audio = StringTable.GetText181();
                    conSpec.ManagerToken = null;
                    // The demo file gets a fixed table string as its user argument, where the live
                    // path passes the logged-in Username.
                    controls.BuildRdpFile(conSpec, StringTable.GetText005());
                    Logger.AppLogger.LogDebug(StringTable.GetString759() + username);
                    Logger.AppLogger.LogDebug(StringTable.GetString760() + DemoMode.IPAddresses[index]);
                    Logger.AppLogger.LogDebug(StringTable.GetString761() + conSpec.ToString());
                    connectionCode = true;
                }
                else
                {
                    // The GUID sent to the server here is the same one stored in ConnectionID on
                    // success, so both sides key the session by it. If the local gate then
                    // refuses, this object is dropped even though the server has seen its GUID.
                    ConnectionData gotSpec = await this.GetConnectionInfoAsync(username, controls.ConnectionGUID);
                    if (gotSpec != null)
                    {
                        // Every server reply overwrites LicenseCount, so the gate below uses the
                        // count from this reply, not the one from login.
                        LicenseCount = gotSpec.LicenseCount;
                        controls.SetConnectionName(username);
                        controls.SetConnectionIp(gotSpec.ConnectionIP);
                        controls.BuildRdpFile(gotSpec, this.Username);
                        Logger.AppLogger.LogDebug(StringTable.GetString764() + username + StringTable.GetString765() + gotSpec.ConnectionIP + StringTable.StringAt569());
                        Logger.AppLogger.LogDebug(StringTable.GetString917() + gotSpec.ToString());
                        connectionCode = true;
                    }
                    else
                        connectionCode = false;
                }

                // All three conditions must hold: a licence count above zero, room under
                // MaxConnections, and a built spec. The else branches test the limit first, then a
                // zero count. A failed spec lookup with both limits fine matches neither branch,
                // so false comes back with no message; a negative count does the same.
                if (LicenseCount > 0 && this.ActiveConnections.Count < this.MaxConnections && connectionCode)
                {
                    // start up the connection
                    Logger.AppLogger.Info(StringTable.GetString766() + username + StringTable.GetText241());
                    // Connect runs on a thread-pool task that is stored but not awaited. True is
                    // returned before Connect finishes, and its exceptions never reach this
                    // method's catch.
                    this.Tasks.Add(Task.Factory.StartNew(() => controls.Connect(username)));
                    this.ActiveConnections.Add(controls);
                    // Dictionary.Add throws for a username already present. The catch then returns
                    // false, but the task started just above and the new ActiveConnections entry
                    // both stay in place.
                    this.ConnectionID.Add(username, controls.ConnectionGUID);
                    // NumConnections starts at 1, so it runs one ahead of the connections made
                    // since the last reset; after two successful connects it reads 3. In this
                    // class only ResetState sets it back.
                    this.NumConnections += 1;
                    connectionExists = true;
                }
                else if (this.ActiveConnections.Count >= this.MaxConnections)
                {
                    // connection limit reached - notify the operator
                    Logger.AppLogger.LogDebug(StringTable.GetString767() +
                                    this.ActiveConnections.Count.ToString() + StringTable.GetString768() +
                                    this.MaxConnections.ToString() + StringTable.StringAt569());
                    // The notice closes by itself after 5000 ms, that is five seconds.
                    AutoClosingMessageBox.Show(StringTable.GetString769() + this.MaxConnections.ToString() + StringTable.GetString814(), StringTable.GetString918(), 5000);
                }
                else if (LicenseCount == 0)
                {
                    // no license available - notify the operator
                    Logger.AppLogger.LogDebug(StringTable.GetString771() + username + StringTable.StringAt569());
                    AutoClosingMessageBox.Show(StringTable.GetString919(), StringTable.GetString920(), 5000);
                }
            }
            catch (Exception ex)
            {
                connectionExists = false;
                Logger.AppLogger.Error(StringTable.GetString777() + username + StringTable.GetText014() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
            return connectionExists;
        }

        /// <summary>
        /// Begin the connection establishment process with a given window placement.
        /// </summary>
        /// <param name="username">The PC user name for which a connection is to be created.</param>
        /// <param name="pos">String describing the original (x,y) coordinates on screen.</param>
        /// <param name="size">String describing the original dimensions on screen.</param>
        /// <returns>true - success; false - failure</returns>
        public async Task<bool> ConnectWithWindowAsync(string username, string pos, string size)
        {
            bool connectionCode = false;
            bool connectionExists = false;
            try
            {
                RdpConnection controls = new RdpConnection(this.ProcessEnded, this.HeartbeatDue);
                if (DemoMode.Demo)
                {
                    int index = DemoMode.FindConnectionIndex(username);
                    controls.SetConnectionName(username);
                    controls.SetConnectionIp(DemoMode.IPAddresses[index]);
                    controls.SetDemoMode(true);

                    ConnectionData conSpec = new ConnectionData();
                    SessionConfig cpParams = new SessionConfig();
                    LicenseCount = 10;
                    conSpec.ConnectionName = username;
                    conSpec.ConnectionIP = DemoMode.IPAddresses[index];
                    conSpec.LicenseCount = LicenseCount;
                    conSpec.ConnectionParams = cpParams;
                    conSpec.ConnectionParams.Username = DemoMode.Username[index];
                    conSpec.ConnectionParams.Password = DemoMode.Password[index];
                    conSpec.ConnectionParams.ExtendDesktop = DemoMode.ExtendDesktop[index];
                    conSpec.ConnectionParams.ConnectionType = DemoMode.ConnectionTypes[index];
                    conSpec.ConnectionParams.ViewOnly = DemoMode.ViewOnlyMode[index];
                    if (DemoMode.SharedMode[index])
                        conSpec.ConnectionParams.Mode = ToggleState.Shared;
                    else
                        conSpec.ConnectionParams.Mode = ToggleState.Private;
                    conSpec.ConnectionParams.NetworkLevelAuth = StringTable.GetText181();
                    conSpec.ConnectionParams.Persistent = StringTable.GetText182();
                    conSpec.ConnectionParams.USBR = StringTable.GetText182();
                    conSpec.ConnectionParams.Port = DemoMode.Port[index];
                    conSpec.ConnectionParams.Audio = StringTable.GetText181();
                    conSpec.ManagerToken = null;
                    controls.BuildRdpFile(conSpec, StringTable.GetText005());
                    Logger.AppLogger.LogDebug(StringTable.GetString759() + username);
                    Logger.AppLogger.LogDebug(StringTable.GetString760() + DemoMode.IPAddresses[index]);
                    Logger.AppLogger.LogDebug(StringTable.GetString761() + conSpec.ToString());
                    connectionCode = true;
                }
                else
                {
                    ConnectionData gotSpec = await this.GetConnectionInfoAsync(username, controls.ConnectionGUID);
                    if (gotSpec != null)
                    {
                        // Position and size go into the spec before BuildRdpFile so the generated
                        // file carries them. The demo branch ignores pos and size.
                        gotSpec.ConnectionParams.window_position = pos;
                        gotSpec.ConnectionParams.window_size = size;
                        LicenseCount = gotSpec.LicenseCount;
                        controls.SetConnectionName(username);
                        controls.SetConnectionIp(gotSpec.ConnectionIP);
                        controls.BuildRdpFile(gotSpec, this.Username);
                        Logger.AppLogger.LogDebug(StringTable.GetString764() + username + StringTable.GetString765() + gotSpec.ConnectionIP + StringTable.StringAt569());
                        Logger.AppLogger.LogDebug(StringTable.GetString917() + gotSpec.ToString());
                        connectionCode = true;
                    }
                    else
                        connectionCode = false;
                }

                if (LicenseCount > 0 && this.ActiveConnections.Count < this.MaxConnections && connectionCode)
                {
                    // start up the connection
                    Logger.AppLogger.Info(StringTable.GetString766() + username + StringTable.GetText241());
                    // short delay, longer when the processor is busy
                    if (!ConnectionForm.IsCpuIdle())
                        System.Threading.Thread.Sleep(55);
                    else
                        System.Threading.Thread.Sleep(10);
                    this.Tasks.Add(Task.Factory.StartNew(() => controls.Connect(username)));
                    this.ActiveConnections.Add(controls);
                    this.ConnectionID.Add(username, controls.ConnectionGUID);
                    this.NumConnections += 1;
                    connectionExists = true;
                }
                else if (this.ActiveConnections.Count >= this.MaxConnections)
                {
                    // connection limit reached - notify the operator
                    Logger.AppLogger.LogDebug(StringTable.GetString767() +
                                    this.ActiveConnections.Count.ToString() + StringTable.GetString768() +
                                    this.MaxConnections.ToString() + StringTable.StringAt569());
                    AutoClosingMessageBox.Show(StringTable.GetString769() + this.MaxConnections.ToString() + StringTable.GetString814(), StringTable.GetString918(), 5000);
                }
                else if (LicenseCount == 0)
                {
                    // no license available - notify the operator
                    Logger.AppLogger.LogDebug(StringTable.GetString771() + username + StringTable.StringAt569());
                    AutoClosingMessageBox.Show(StringTable.GetString919(), StringTable.GetString920(), 5000);
                }
            }
            catch (Exception ex)
            {
                connectionExists = false;
                Logger.AppLogger.Error(StringTable.GetString777() + username + StringTable.GetText014() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
            return connectionExists;
        }

        /// <summary>
        /// Configure a connection against the license.
        /// </summary>
        /// <param name="serverAddress">The API server address.</param>
        /// <param name="attempts">The attempt count passed on to the API server.</param>
        /// <param name="forceRefresh">Whether to force a refresh.</param>
        /// <returns>true - success; false - failure</returns>
        public async Task<bool> ConnectWithLicenseAsync(string serverAddress, int attempts, bool forceRefresh)
        {
            // The last argument always equals TestMode.
            if (TestMode)
                return await this._partner.ConfigureAsync(serverAddress, attempts, forceRefresh, true);
            else
                return await this._partner.ConfigureAsync(serverAddress, attempts, forceRefresh, false);
        }
        #endregion Async

        /// <summary>
        /// Store the window placement of a connection and close its process.
        /// </summary>
        /// <param name="connectionName">The connection to close.</param>
        /// <returns>true - success; false - failure</returns>
        public bool SaveWindowLayout(string connectionName)
        {
            // True only when a matching live connection was found, its layout step did not throw,
            // and CloseProcess reported success.
            bool closed = false;
            try
            {
                for (int idx = 0; idx < this.ActiveConnections.Count; idx++)
                {
                    if (this.ActiveConnections[idx].IsProcessAlive())
                    {
                        // Entries whose process is not alive are skipped even when the name
                        // matches, and only the first live match is handled. The name may be bare
                        // or carry the GetText019 suffix.
                        if (this.ActiveConnections[idx].ConnectionName.Equals(connectionName) || this.ActiveConnections[idx].ConnectionName.Equals(connectionName + StringTable.GetText019()))
                        {
                            Process process = Process.GetProcessById(this.ActiveConnections[idx].rdpProcess.Id);
                            string windowTitle = process.MainWindowTitle;
                            string user = CredentialProtector.ToPlainString(CredentialProtector.UnprotectToSecureString(AppSettings.Default.EmeraldUserName));
                            // The path joins LocalApplicationData, the unprotected stored user
                            // name and the full window title, so each window title has its own
                            // layout file per user.
                            string layoutPath = string.Concat(new string[] { Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), StringTable.StringAt526(), user, StringTable.StringAt527(), windowTitle, StringTable.StringAt528(), user, StringTable.StringAt529() });
                            // Running pending finalizers first lets any unreferenced object still
                            // holding the layout file release its handle before the delete below.
                            GC.Collect();
                            GC.WaitForPendingFinalizers();
                            if (File.Exists(layoutPath))
                                File.Delete(layoutPath);
                            IntPtr handle = process.MainWindowHandle;
                            BoundsInt bounds = default(BoundsInt);
                            if (GetWindowRect(handle, ref bounds))
                            {
                                // Coordinates are clamped at 0 before width and height are taken,
                                // so the clamped part is dropped from the size. Example: a window
                                // reported as Left -8, Right 1928 is saved as left 0, width 1928
                                // instead of 1936. If Right is also negative, both become 0 and
                                // the width is 0.
                                if (bounds.Left < 0)
                                    bounds.Left = 0;
                                if (bounds.Top < 0)
                                    bounds.Top = 0;
                                if (bounds.Right < 0)
                                    bounds.Right = 0;
                                if (bounds.Bottom < 0)
                                    bounds.Bottom = 0;
                                int left = bounds.Left;
                                int top = bounds.Top;
                                int width = bounds.Right - bounds.Left;
                                int height = bounds.Bottom - bounds.Top;
                                int suffixIndex = windowTitle.IndexOf(StringTable.GetText019());
                                // Only the first occurrence of the suffix is removed from the
                                // stored title. The file path above still uses the full title.
                                string title = suffixIndex < 0 ? windowTitle : windowTitle.Remove(suffixIndex, StringTable.GetText019().Length);
                                // The first line holds left, top, width and height joined by the
                                // table separator. The second holds the user and the trimmed
                                // title, followed by a trailing separator.
                                string layout = string.Concat(new string[] { left.ToString(), StringTable.StringAt530(), top.ToString(), StringTable.StringAt530(), width.ToString(), StringTable.StringAt530(), height.ToString(), Environment.NewLine, user, StringTable.StringAt530(), title, StringTable.StringAt530() });
                                File.WriteAllText(layoutPath, layout);
                            }
                            // Any exception before this call skips CloseProcess, so the session
                            // stays open and false is returned. Examples are a window title with
                            // characters not allowed in a file name, or a failed write.
                            closed = this.ActiveConnections[idx].CloseProcess();
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText013() + connectionName + StringTable.GetText014() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
                closed = false;
            }
            return closed;
        }

        /// <summary>
        /// Query whether a connection exists and whether its process has exited.
        /// </summary>
        /// <param name="connectionName">The connection to query.</param>
        /// <returns>[0] - connection found; [1] - process exited</returns>
        public bool[] GetConnectionStatus(string connectionName)
        {
            bool[] status = new bool[2];
            bool exited = false;
            bool found = false;
            try
            {
                // The loop does not break, so when several entries match, the last one sets the
                // exited flag. No match returns [false, false], the same as an exception.
                for (int idx = 0; idx < this.ActiveConnections.Count; idx++)
                {
                    if (this.ActiveConnections[idx].ConnectionName.Equals(connectionName) || this.ActiveConnections[idx].ConnectionName.Equals(connectionName + StringTable.GetText019()))
                    {
                        found = true;
                        exited = this.ActiveConnections[idx].IsExited();
                    }
                }
                status[0] = found;
                status[1] = exited;
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText022() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
                exited = false;
                found = false;
                status[0] = found;
                status[1] = exited;
            }
            return status;
        }

        /// <summary>
        /// Close all active connections.
        /// </summary>
        /// <returns>true - success; false - failure</returns>
        public bool CloseAllConnections()
        {
            // closed keeps only the last CloseProcess result, so a later success hides an earlier
            // failure. With no active connections it stays false, which leads straight to killing
            // processes by name. ActiveConnections is not cleared here.
            bool closed = false;
            try
            {
                for (int count = this.ActiveConnections.Count, idx = 0; idx < count; idx++)
                {
                    closed = this.ActiveConnections[idx].CloseProcess();
                }
                if (!closed)
                {
                    // A Kill that throws jumps to the catch. The catch kills by a third table name
                    // and returns closed as it stood, which is false here.
                    foreach (Process process in Process.GetProcessesByName(StringTable.GetText012()))
                    {
                        process.Kill();
                    }
                    foreach (Process process in Process.GetProcessesByName(StringTable.GetText011()))
                    {
                        process.Kill();
                    }
                    closed = true;
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText023() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
                foreach (Process process in Process.GetProcessesByName(StringTable.GetText024()))
                {
                    process.Kill();
                }
            }
            return closed;
        }

        /// <summary>
        /// Apply connection specifications to an active connection.
        /// </summary>
        /// <param name="connectionName">The connection to update.</param>
        /// <param name="spec">The connection specifications.</param>
        public void ApplyConnectionParams(string connectionName, ConnectionData spec)
        {
            try
            {
                for (int idx = 0; idx < this.ActiveConnections.Count; idx++)
                {
                    if (this.ActiveConnections[idx].ConnectionName.Equals(connectionName) || this.ActiveConnections[idx].ConnectionName.Equals(connectionName + StringTable.GetText019()))
                    {
                        this.ActiveConnections[idx].BuildRdpFile(spec, this.Username);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText025() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        /// <summary>
        /// Refresh an active connection.
        /// </summary>
        /// <param name="connectionName">The connection to refresh.</param>
        public void RefreshConnection(string connectionName)
        {
            try
            {
                for (int idx = 0; idx < this.ActiveConnections.Count; idx++)
                {
                    // Only an exact name match is refreshed. A name with the GetText019 suffix,
                    // which the other lookups accept, is skipped.
                    if (this.ActiveConnections[idx].ConnectionName.Equals(connectionName))
                    {
                        this.ActiveConnections[idx].SetConnectionName(connectionName);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText026() + connectionName + StringTable.GetText014() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }
        #endregion Connection

        #region Heartbeat
        #region Async
        /// <summary>
        /// Issues a heartbeat to a given connection.
        /// </summary>
        /// <param name="connectionName">The connection to which to send a heartbeat.</param>
        /// <param name="connectionId">The GUID of the connection.</param>
        /// <param name="heartbeatIndex">The heartbeat index.</param>
        public async Task HandleHeartbeatAsync(string connectionName, Guid connectionId, int heartbeatIndex)
        {
            try
            {
                // build and issue the heartbeat
                bool[] heartbeatCheck = await this._partner.HeartbeatAsync(this.sessionId, this.Username, connectionName, connectionId, heartbeatIndex);
                // find the controls object for the connection
                RdpConnection controls = this.FindConnection(connectionName);
                // A name with no active connection leaves controls null; every branch below
                // then throws into the catch, so nothing is closed or shown. heartbeatCheck must
                // hold two entries whenever the first is true. A false first entry closes with
                // flags (true, true, false), where a reached server closes with (false, false,
                // false).
                if (heartbeatCheck[0])
                {
                    controls.HeartbeatResponseCount += 1;
                    if (heartbeatCheck[1])
                    {
                        // The miss count is reset just before this check, so it can be true only
                        // when MaxMissedHeartbeats is 0 or less or the reset threw. Example: with
                        // the default 4, the count is 0 after the reset, and 0 >= 4 is false.
                        this.ConfirmHeartbeat(controls, connectionName);
                        if (this.HeartbeatExceeded(controls))
                        {
                            Logger.AppLogger.Error(this.MaxMissedHeartbeats + StringTable.GetText015() + connectionName + StringTable.GetText028());
                            this.CloseConnection?.Invoke(connectionName, false, false, false);
                            AutoClosingMessageBox.Show(this.MaxMissedHeartbeats + StringTable.GetText015() + connectionName + StringTable.GetString921(),
                                StringTable.GetString922(), 5000);
                        }
                    }
                    else
                    {
                        this.SendHeartbeat(controls, connectionName);
                        if (this.HeartbeatExceeded(controls))
                        {
                            Logger.AppLogger.Error(this.MaxMissedHeartbeats + StringTable.GetText015() + connectionName + StringTable.GetText028());
                            this.CloseConnection?.Invoke(connectionName, false, false, false);
                            AutoClosingMessageBox.Show(this.MaxMissedHeartbeats + StringTable.GetText015() + connectionName + StringTable.GetString921(),
                                StringTable.GetString922(), 5000);
                        }
                    }
                }
                else
                {
                    this.SendHeartbeat(controls, connectionName);
                    if (this.HeartbeatExceeded(controls))
                    {
                        Logger.AppLogger.Error(this.MaxMissedHeartbeats + StringTable.GetText015() + connectionName + StringTable.GetText028());
                        this.CloseConnection?.Invoke(connectionName, true, true, false);
                        AutoClosingMessageBox.Show(this.MaxMissedHeartbeats + StringTable.GetText015() + connectionName + StringTable.GetString923(),
                            StringTable.GetString922(), 5000);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetString781() + heartbeatIndex.ToString() + StringTable.GetString782() + connectionName + StringTable.GetText028() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        /// <summary>
        /// Issues a connectivity heartbeat to the API server.
        /// </summary>
        public async Task CheckHeartbeatAsync()
        {
            try
            {
                // build and issue the heartbeat
                if (await this._partner.ConnectivityCheckAsync(this.sessionId, 0, false))
                {
                    this.ResetMissedHeartbeats();

                    // The reset just above means this is true only when MaxMissedHeartbeats is 0
                    // or less.
                    if (this.HasExceededHeartbeats())
                    {
                        Logger.AppLogger.Error(this.MaxMissedHeartbeats + StringTable.GetString783());
                        if (this.ActiveConnections.Count > 0)
                            this.CloseConnection?.Invoke(StringTable.GetText005(), true, true, false);
                        else
                            this.CloseConnection?.Invoke(StringTable.GetText005(), false, true, false);
                        AutoClosingMessageBox.Show(this.MaxMissedHeartbeats + StringTable.GetString924(), StringTable.GetString925(), 5000);
                    }
                }
                else
                {
                    // Consecutive failed checks add up in _missCount; with the default threshold
                    // the fourth in a row closes everything. The close target is a fixed table
                    // string, and the first flag is true only while connections are active. A
                    // breach does not clear _missCount; only a successful check or
                    // ResetMissedHeartbeats does.
                    this.IncrementMissedHeartbeats();
                    if (this.HasExceededHeartbeats())
                    {
                        Logger.AppLogger.Error(this.MaxMissedHeartbeats + StringTable.GetString783());
                        if (this.ActiveConnections.Count > 0)
                            this.CloseConnection?.Invoke(StringTable.GetText005(), true, true, false);
                        else
                            this.CloseConnection?.Invoke(StringTable.GetText005(), false, true, false);
                        AutoClosingMessageBox.Show(this.MaxMissedHeartbeats + StringTable.GetString926(), StringTable.GetString925(), 5000);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetString786() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }
        #endregion Async
        #endregion Heartbeat

        #region Boxilla
        /// <summary>
        /// Reset the Boxilla API server session.
        /// </summary>
        public void ResetSession()
        {
            Boxilla.ResetSession();
        }

        /// <summary>
        /// Method for accessing the Boxilla API server connection query.
        /// </summary>
        /// <returns>Truth condition of the Boxilla API server connection; true - alive; false - dead</returns>
        public bool IsSessionActive()
        {
            return Boxilla.Active;
        }

        /// <summary>
        /// Method for accessing the Boxilla API server connection configuration query.
        /// </summary>
        /// <returns>Truth condition of the Boxilla API server connection configuration; true - success; false - failure</returns>
        public bool IsSessionConfigured()
        {
            return Boxilla.Configured;
        }

        #region Async
        /// <summary>
        /// Authenticate with the API.
        /// </summary>
        /// <param name="username">Username for authentication.</param>
        /// <param name="password">Password for authentication.</param>
        /// <returns>true - success; otherwise - false</returns>
        public async Task<bool> LoginAsync(string username, string password)
        {
            // In test mode the last login argument is TestMode itself, which is true; otherwise it
            // is the demo flag.
            bool logInSuccessful = false;
            try
            {
                // Authenticate with the Boxilla API
                if (TestMode)
                    logInSuccessful = await this.Boxilla.LoginAsync(this.sessionId, username, password, TestMode);
                else
                    logInSuccessful = await this.Boxilla.LoginAsync(this.sessionId, username, password, this.IsDemoMode());
                // LicenseCount is copied from the session even when the login failed.
                LicenseCount = this.Boxilla.LicenseCount;

                if (logInSuccessful)
                {
                    this.Username = username;
                    this.RefreshConnections();
                    // Create credentials files
                    string desktopPath = Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + StringTable.GetString778();
                    string accPath = Path.Combine(desktopPath, StringTable.StringAt550());
                    string usrPath = Path.Combine(desktopPath, StringTable.StringAt551());
                    if (File.Exists(accPath))
                        File.Delete(accPath);
                    if (File.Exists(usrPath))
                        File.Delete(usrPath);
                    // On success both files are rewritten: one holds the current Unix time in
                    // seconds, the other the username, each passed through EncryptForStorage. An
                    // exception here comes after logInSuccessful is set, so the method still
                    // returns true without the files.
                    string tStamp = DateTimeOffset.Now.ToUnixTimeSeconds().ToString();
                    File.WriteAllText(accPath, this.EncryptForStorage(tStamp));
                    File.WriteAllText(usrPath, this.EncryptForStorage(username));
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetString779() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
            return logInSuccessful;
        }

        /// <summary>
        /// Authenticate with the API, optionally remembering the login.
        /// </summary>
        /// <param name="username">Username for authentication.</param>
        /// <param name="password">Password for authentication.</param>
        /// <param name="rememberMe">Whether to use the extended login options.</param>
        /// <param name="minimal">Not used.</param>
        /// <returns>true - success; otherwise - false</returns>
        public async Task<bool> LoginWithRetryAsync(string username, string password, bool rememberMe, bool minimal)
        {
            // TestMode takes precedence over rememberMe, and rememberMe alone selects
            // LoginWithOptionsAsync. minimal is never read.
            bool logInSuccessful = false;
            try
            {
                // Authenticate with the Boxilla API
                if (TestMode)
                    logInSuccessful = await this.Boxilla.LoginAsync(this.sessionId, username, password, TestMode);
                else if (rememberMe)
                    logInSuccessful = await this.Boxilla.LoginWithOptionsAsync(this.sessionId, username, password, this.IsDemoMode(), true, false);
                else
                    logInSuccessful = await this.Boxilla.LoginAsync(this.sessionId, username, password, this.IsDemoMode());
                LicenseCount = this.Boxilla.LicenseCount;

                if (logInSuccessful)
                {
                    this.Username = username;
                    this.RefreshConnections();
                    // Create credentials files
                    string desktopPath = Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + StringTable.GetString778();
                    string accPath = Path.Combine(desktopPath, StringTable.StringAt550());
                    string usrPath = Path.Combine(desktopPath, StringTable.StringAt551());
                    if (File.Exists(accPath))
                        File.Delete(accPath);
                    if (File.Exists(usrPath))
                        File.Delete(usrPath);
                    string tStamp = DateTimeOffset.Now.ToUnixTimeSeconds().ToString();
                    File.WriteAllText(accPath, this.EncryptForStorage(tStamp));
                    File.WriteAllText(usrPath, this.EncryptForStorage(username));
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetString779() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
            return logInSuccessful;
        }

        /// <summary>
        /// Auxiliary function to verifying Boxilla login succeeded.
        /// </summary>
        /// <returns>true - succeeded; false - failed</returns>
        public bool IsLoggedIn()
        {
            return Boxilla.LogInSuccessful;
        }

        /// <summary>
        /// Method for calling the logout methodology of the API server.
        /// </summary>
        /// <returns>true - success; false - failure</returns>
        public async Task<bool> LogoutAsync()
        {
            return await this.Boxilla.LogoutAsync(this.sessionId, this.Username, this.IsDemoMode());
        }

        /// <summary>
        /// Auxiliary function to verifying logout processing succeeded.
        /// </summary>
        /// <returns>true - succeeded; false - failed</returns>
        public bool IsLoggedOut()
        {
            return Boxilla.LogOutSuccessful;
        }

        /// <summary>
        /// Retrieve the connection specifications.
        /// </summary>
        /// <param name="connectionName">Connection name.</param>
        /// <param name="connectionGuid">GUID of the connection.</param>
        /// <returns>The connection specifications.</returns>
        public async Task<ConnectionData> GetConnectionInfoAsync(string connectionName, Guid connectionGuid)
        {
            return await Boxilla.LaunchConnectionAsync(this.sessionId, connectionName, connectionGuid);
        }

        /// <summary>
        /// Close a connection at the API server.
        /// </summary>
        /// <param name="connectionName">Connection name.</param>
        /// <param name="connectionGuid">GUID of the connection.</param>
        /// <returns>true - success; false - failure.</returns>
        public async Task<bool> TerminateConnectionAsync(string connectionName, Guid connectionGuid)
        {
            return await Boxilla.TerminateConnectionAsync(this.sessionId, connectionName, connectionGuid, this.IsDemoMode());
        }
        #endregion Async
        #endregion Boxilla

        #region RemoteAccess
        /// <summary>
        /// Auxiliary function to interrogate the ConnectionLive flag.
        /// </summary>
        /// <returns>ConnectionLive - true - connection live; false - connection not live</returns>
        public bool IsConnectionLive()
        {
            return Boxilla.ConnectionLive;
        }

        /// <summary>
        /// Auxiliary function to interrogate the RemoteAccess flag.
        /// </summary>
        /// <returns>RemoteAccess - true - remote access; false - local access</returns>
        public bool HasRemoteAccess()
        {
            return Boxilla.RemoteAccess;
        }

        /// <summary>
        /// Auxiliary function to interrogate the VerifiedCredentials flag.
        /// </summary>
        /// <returns>VerifiedCredentials - true - verified; False - not verified</returns>
        public bool AreCredentialsVerified()
        {
            return Boxilla.VerifiedCredentials;
        }

        /// <summary>
        /// Retrieve the connection list of the API server session.
        /// </summary>
        /// <returns>List of strings, each a username.</returns>
        public List<string> GetSessionConnections()
        {
            return Boxilla.Connections;
        }
        #endregion RemoteAccess

        #region DemoMode
        /// <summary>
        /// Public level control: load the demo mode settings.
        /// </summary>
        /// <returns>true - success; false - failure</returns>
        public bool LoadDemoMode()
        {
            // RefreshConnections reads DemoMode.Demo after LoadDemo, so the list comes from the
            // demo settings only if loading left that flag set, whatever status is.
            bool status = DemoMode.LoadDemo();

            this.RefreshConnections();

            return status;
        }

        /// <summary>
        /// Public level control: reset the state and disable the demo mode.
        /// </summary>
        public void LeaveDemoMode()
        {
            // ResetState runs before DisableDemo, and the connection list is not rebuilt here.
            // Connections stays empty until the next login or LoadDemoMode.
            this.ResetState();
            DemoMode.DisableDemo();
        }

        /// <summary>
        /// Determine if the Demo Mode flag is set.
        /// </summary>
        /// <returns>true - on, DemoMode; false - off, DemoMode</returns>
        public bool IsDemoMode()
        {
            return DemoMode.Demo;
        }

        /// <summary>
        /// Determine if the connections come from a signed-in Boxilla API server session.
        /// </summary>
        /// <returns>true - server mode; false - demo mode or not signed in</returns>
        public bool IsBoxillaMode()
        {
            return !this.IsDemoMode() && this.IsLoggedIn();
        }

        /// <summary>
        /// Determine if this client runs in a shared (terminal server) Windows session.
        /// </summary>
        /// <returns>true - shared session; false - console session</returns>
        public bool IsSharedSession()
        {
            return SystemInformation.TerminalServerSession;
        }

        /// <summary>
        /// Determine if a connection is still being started.
        /// </summary>
        /// <returns>true - a connect task is running; false - none is</returns>
        public bool IsBusy()
        {
            return this.Tasks.Exists(task => !task.IsCompleted);
        }

        /// <summary>
        /// Determine if the signed-in server session has lost its contact with the server.
        /// </summary>
        /// <returns>true - idle; false - active, or not in server mode</returns>
        public bool IsIdle()
        {
            return this.IsBoxillaMode() && !this.IsSessionActive();
        }

        /// <summary>
        /// Configure the server connection again from the saved server address.
        /// </summary>
        /// <returns>true - configured; false - failure</returns>
        public async Task<bool> ReconnectAsync()
        {
            string address = CredentialProtector.ToPlainString(CredentialProtector.UnprotectToSecureString(AppSettings.Default.BoxillaIPAddress));
            return await this.ConnectWithLicenseAsync(address, 0, true);
        }

        /// <summary>
        /// Check the connectivity to the API server while in server mode.
        /// </summary>
        public async Task RefreshAsync()
        {
            if (this.IsBoxillaMode())
                await this.CheckHeartbeatAsync();
        }

        /// <summary>
        /// Drop the connections whose client process has exited.
        /// </summary>
        public void UpdateActiveConnections()
        {
            this.ActiveConnections.RemoveAll(connection => connection.IsExited());
        }

        /// <summary>
        /// Retrieve the demo connection list.
        /// </summary>
        /// <returns>List of strings, each a username.</returns>
        public List<string> GetDemoConnections()
        {
            return DemoMode.Connections;
        }
        #endregion DemoMode

        #region Application
        /// <summary>
        /// Public level control for informing when client application is closing.
        /// </summary>
        public void MarkApplicationClosing()
        {
            this.ClosingApplication = true;
        }

        /// <summary>
        /// Access method to query when the client application is closing.
        /// </summary>
        /// <returns>true - yes; false - no</returns>
        public bool IsApplicationClosing()
        {
            return this.ClosingApplication;
        }

        /// <summary>
        /// Rebuild the connection list from the demo mode or the API server session.
        /// </summary>
        public void RefreshConnections()
        {
            try
            {
                // Clear empties the old list instance before it is replaced by a copy, so a caller
                // holding the previous Connections reference sees it empty. If the source list is
                // null, the copy constructor throws and Connections is left as the emptied old
                // list.
                Connections.Clear();
                if (this.IsDemoMode())
                    Connections = new List<string>(this.GetDemoConnections());
                else
                    Connections = new List<string>(this.GetSessionConnections());
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText034() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        /// <summary>
        /// Accessor method to set the Boxilla inactivity parameter.
        /// </summary>
        public void MarkInactivityReached()
        {
            this.InactivityReached = true;
        }

        /// <summary>
        /// Accessor method to reset the Boxilla inactivity parameter.
        /// </summary>
        public void ClearInactivityReached()
        {
            this.InactivityReached = false;
        }

        /// <summary>
        /// Aggregation method to reset all properties of the class.
        /// </summary>
        public void ResetState()
        {
            // Clearing ActiveConnections and Tasks neither closes processes nor waits for tasks.
            // TestMode, InactivityReached, Username, sessionId, _missCount and the DemoMode
            // settings are left untouched. MaxMissedHeartbeats is taken from
            // defaultMissedHeartbeats again, so a change to that public field takes effect here.
            Connections.Clear();
            ActiveConnections.Clear();
            DemoLinks.Clear();
            ConnectionID.Clear();
            Tasks.Clear();

            LicenseCount = 0;
            ClosingApplication = false;
            MaxConnections = maxConnections;
            NumConnections = numConnections;
            MaxMissedHeartbeats = this.defaultMissedHeartbeats;
        }
        #endregion Application

        #region HeartbeatManagement
        /// <summary>
        /// Retrieve the GUID for a connection.
        /// </summary>
        /// <param name="username">Username corresponding to the target connection</param>
        /// <returns>The GUID for a connection, or the null GUID if not found</returns>
        public Guid GetConnectionId(string username)
        {
            // TryGetValue sets the out value to Guid.Empty on a miss. A null username throws, is
            // logged, and also yields Guid.Empty.
            Guid connectionGUID = new Guid();
            try
            {
                this.ConnectionID.TryGetValue(username, out connectionGUID);
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText036() + username + StringTable.GetText014() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
            return connectionGUID;
        }

        /// <summary>
        /// Find the connection object based on the connection name.
        /// </summary>
        /// <param name="connectionName">Name of the target connection.</param>
        /// <returns>The named connection object.</returns>
        public RdpConnection FindConnection(string connectionName)
        {
            // Returns the first match in list order, accepting the bare name or the name plus the
            // GetText019 suffix; null when nothing matches.
            RdpConnection found = null;
            try
            {
                for (int idx = 0; idx < this.ActiveConnections.Count; idx++)
                {
                    if (this.ActiveConnections[idx].ConnectionName.Equals(connectionName) || this.ActiveConnections[idx].ConnectionName.Equals(connectionName + StringTable.GetText019()))
                    {
                        found = this.ActiveConnections[idx];
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText027() + connectionName + StringTable.GetText028() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
            return found;
        }

        /// <summary>
        /// Increment the miss count for a heartbeat that has been missed.
        /// </summary>
        /// <param name="controls">The connection object.</param>
        /// <param name="connectionName">The connection name.</param>
        public void SendHeartbeat(RdpConnection controls, string connectionName)
        {
            try
            {
                controls.IncrementMissedHeartbeats();
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText029() + connectionName + StringTable.GetText028() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        /// <summary>
        /// Reset the miss count for a heartbeat that has been received.
        /// </summary>
        /// <param name="controls">The connection object.</param>
        /// <param name="connectionName">The connection name.</param>
        public void ConfirmHeartbeat(RdpConnection controls, string connectionName)
        {
            try
            {
                controls.ResetMissedHeartbeats();
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText030() + connectionName + StringTable.GetText028() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        /// <summary>
        /// Evaluate the miss count of a connection against the threshold.
        /// </summary>
        /// <param name="controls">The connection object to test.</param>
        /// <returns>true - missed threshold reached; false - missed threshold not reached</returns>
        public bool HeartbeatExceeded(RdpConnection controls)
        {
            // With a null controls the catch reads controls.ConnectionName and throws again, so
            // the exception leaves this method.
            bool thresholdReached = false;
            try
            {
                // The >= means the threshold-th miss in a row trips it. With the default 4, misses
                // 1 to 3 pass and the fourth closes the session. Meeting the threshold also stops
                // both SessionManager timers, so this call is not a plain query.
                if (controls.HeartbeatMissedCount >= this.MaxMissedHeartbeats)
                {
                    this.Boxilla.StopConnectivityTimer();
                    this.Boxilla.StopInactivityTimer();
                    thresholdReached = true;
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText031() + controls.ConnectionName + StringTable.GetText028() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
            return thresholdReached;
        }

        /// <summary>
        /// Increment the miss count for the Boxilla API heartbeat.
        /// </summary>
        public void IncrementMissedHeartbeats()
        {
            // The count has no upper bound; only ResetMissedHeartbeats brings it down.
            ++this._missCount;
        }

        /// <summary>
        /// Reset the miss count for the Boxilla API heartbeat.
        /// </summary>
        public void ResetMissedHeartbeats()
        {
            this._missCount = 0;
        }

        /// <summary>
        /// Evaluate the miss count for the Boxilla API heartbeat.
        /// </summary>
        /// <returns>Truth condition of the evaluation; true - missed threshold reached; false - missed threshold not reached.</returns>
        public bool HasExceededHeartbeats()
        {
            bool thresholdBreached = false;
            try
            {
                if (this._missCount >= this.MaxMissedHeartbeats)
                {
                    this.Boxilla.StopConnectivityTimer();
                    this.Boxilla.StopInactivityTimer();
                    thresholdBreached = true;
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText035() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
            return thresholdBreached;
        }
        #endregion HeartBeatManagement

        #region CertificateManagement
        /// <summary>
        /// Encode a string for storage.
        /// </summary>
        /// <param name="input">string to be encoded.</param>
        /// <returns>Encoded representation of the input.</returns>
        private string EncryptForStorage(string input)
        {
            string output = StringTable.GetText005();
            try
            {
                // A new random hex value is generated on every call and passed to EncryptText. If
                // it throws, the fixed GetText005 string is returned instead.
                output = CredentialProtector.EncryptText(input, StringTable.GetText032(), CredentialProtector.GenerateRandomHex());
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText033() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
            return output;
        }

        /// <summary>
        /// Build the certificate and install it when not yet installed.
        /// </summary>
        /// <param name="certificateBytes">The certificate as an array of bytes.</param>
        /// <returns>true - success; false - failure</returns>
        public bool LoadRootCertificate(byte[] certificateBytes)
        {
            bool check = false;
            try
            {
                if (certificateBytes != null)
                {
                    currentCertificate = CreateCertificate(certificateBytes);
                    if (!IsCertificateInstalled(currentCertificate))
                        this.InstallRootCertificate(currentCertificate);
                    // True means the bytes were given and nothing escaped. InstallRootCertificate
                    // logs its own failures, so a failed install still returns true.
                    check = true;
                }
                else
                {
                    check = false;
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText039() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
                check = false;
            }
            return check;
        }

        /// <summary>
        /// Build a certificate from the serialized certificate as bytes.
        /// </summary>
        /// <param name="certificateBytes">The container of the certificate bytes</param>
        /// <returns>The certificate, or null on failure.</returns>
        public X509Certificate2 CreateCertificate(byte[] certificateBytes)
        {
            X509Certificate2 newCert = null;
            try
            {
                newCert = new X509Certificate2(certificateBytes);
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText040() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
            return newCert;
        }

        /// <summary>
        /// Import the certificate to the current user's root store.
        /// </summary>
        public void InstallRootCertificate(X509Certificate2 providedCert)
        {
            try
            {
                Logger.AppLogger.Info(StringTable.GetText041());
                // Adding to the current user's Root store makes Windows ask the user to confirm. A
                // refusal throws and is logged in the catch.
                X509Store store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadWrite);
                store.Add(providedCert);
                store.Close();
                Logger.AppLogger.LogDebug(StringTable.GetText042());
                Logger.AppLogger.LogDebug(StringTable.GetText043() + providedCert.Issuer.ToString());
                Logger.AppLogger.LogDebug(StringTable.GetText044() + providedCert.Subject.ToString());
                Logger.AppLogger.LogDebug(StringTable.GetText045() + providedCert.GetEffectiveDateString());
                Logger.AppLogger.LogDebug(StringTable.GetText046() + providedCert.GetExpirationDateString());
                Logger.AppLogger.LogDebug(StringTable.GetText047() + providedCert.GetCertHashString());
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText048() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        /// <summary>
        /// Determine whether the passed certificate is installed.
        /// </summary>
        /// <param name="providedCert">Certificate to be tested.</param>
        /// <returns>true - valid; otherwise - false</returns>
        /// <remarks>Valid here means a matching certificate is installed and its expiry date
        /// is the same as the one provided.</remarks>
        public bool IsCertificateInstalled(X509Certificate2 providedCert)
        {
            // Stays false when no certificate matches the prefix or the store cannot be opened.
            bool value = false;
            X509Certificate2 storedCert = null;
            try
            {
                X509Store store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadWrite);

                foreach (X509Certificate2 cert in store.Certificates)
                {
                    // Only the first certificate whose Subject starts with the table prefix is
                    // examined; the loop breaks either way. The match rests on the expiration date
                    // string alone. Serial numbers are logged but not compared, so a different
                    // certificate with the same prefix and expiry counts as installed.
                    if (cert.Subject.StartsWith(StringTable.GetText049()))
                    {
                        storedCert = cert;
                        Logger.AppLogger.LogDebug(StringTable.GetText042());
                        Logger.AppLogger.LogDebug(StringTable.GetText043() + storedCert.Issuer.ToString());
                        Logger.AppLogger.LogDebug(StringTable.GetText044() + storedCert.Subject.ToString());
                        Logger.AppLogger.LogDebug(StringTable.GetText045() + storedCert.GetEffectiveDateString());
                        Logger.AppLogger.LogDebug(StringTable.GetText046() + storedCert.GetExpirationDateString());
                        Logger.AppLogger.LogDebug(StringTable.GetText047() + storedCert.GetCertHashString());
                        string storedSN = storedCert.GetSerialNumberString();
                        string providedSN = providedCert.GetSerialNumberString();
                        Logger.AppLogger.LogDebug(StringTable.GetText050() + storedSN);
                        Logger.AppLogger.LogDebug(StringTable.GetText051() + providedSN);
                        if (storedCert.GetExpirationDateString() == providedCert.GetExpirationDateString())
                        {
                            value = true;
                            Logger.AppLogger.Info(StringTable.GetText052());
                            break;
                        }
                        else
                        {
                            Logger.AppLogger.Info(StringTable.GetText053());
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText054() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
            return value;
        }
        #endregion CertificateManagement
    }
}
