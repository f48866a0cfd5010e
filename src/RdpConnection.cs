using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace App.Connections
{
    /// <summary>
    /// One remote desktop session: its .rdp file, the client process started on it, and the
    /// heartbeat counts kept for it. The form hears through the two callbacks when the process
    /// ends and, outside demo mode, when a heartbeat is due.
    /// </summary>
    public class RdpConnection
    {
        // the remote desktop client started on the .rdp file
        public const string ClientFileName = "mstsc.exe";

        // milliseconds between two heartbeats
        public static int HeartbeatInterval = 30000;

        // told the connection name when the client process ends
        private Callbacks.TextCallback processEnded;

        // told the connection name and the heartbeat index when a heartbeat is due
        private Callbacks.TextIndexCallback heartbeatDue;

        private System.Threading.Timer heartbeatTimer;

        private int heartbeatIndex;

        private bool demoMode;

        private string connectionIp;

        private string rdpFilePath;

        public Process rdpProcess;

        public string ConnectionName { get; private set; }

        public Guid ConnectionGUID { get; private set; }

        public int HeartbeatResponseCount { get; set; }

        public int HeartbeatMissedCount { get; private set; }

        public RdpConnection(Callbacks.TextCallback processEnded, Callbacks.TextIndexCallback heartbeatDue)
        {
            this.processEnded = processEnded;
            this.heartbeatDue = heartbeatDue;
            ConnectionGUID = Guid.NewGuid();
        }

        public void SetConnectionName(string name)
        {
            ConnectionName = name;
        }

        public void SetConnectionIp(string ip)
        {
            connectionIp = ip;
        }

        public void SetDemoMode(bool demo)
        {
            demoMode = demo;
        }

        /// <summary>
        /// Write the connection's .rdp file. The connection's own user name goes into the file;
        /// the signed-in user stands in when the connection has none.
        /// </summary>
        public void BuildRdpFile(ConnectionData spec, string user)
        {
            SessionConfig config = spec.ConnectionParams ?? new SessionConfig();
            string address = string.IsNullOrEmpty(spec.ConnectionIP) ? connectionIp : spec.ConnectionIP;
            StringBuilder rdp = new StringBuilder();
            rdp.AppendLine("full address:s:" + address);
            if (!string.IsNullOrEmpty(config.Port))
            {
                rdp.AppendLine("server port:i:" + config.Port);
            }
            rdp.AppendLine("username:s:" + (string.IsNullOrEmpty(config.Username) ? user : config.Username));
            rdp.AppendLine("screen mode id:i:" + (config.Mode == ToggleState.FullScreen ? 2 : 1));
            rdp.AppendLine("view only:s:" + config.ViewOnly);
            rdp.AppendLine("extend desktop:s:" + config.ExtendDesktop);
            rdp.AppendLine("smart sizing:i:" + (AppSettings.Default.SmartSizing ? 1 : 0));
            string[] resolution = AppSettings.Default.WindowResolution.Split('x');
            int width, height;
            if (resolution.Length == 2 && int.TryParse(resolution[0], out width) && int.TryParse(resolution[1], out height))
            {
                rdp.AppendLine("desktopwidth:i:" + width);
                rdp.AppendLine("desktopheight:i:" + height);
            }
            string folder = Path.Combine(Path.GetTempPath(), ProductInfo.AssemblyProduct);
            Directory.CreateDirectory(folder);
            rdpFilePath = Path.Combine(folder, (spec.ConnectionName ?? ConnectionName) + ".rdp");
            File.WriteAllText(rdpFilePath, rdp.ToString());
        }

        /// <summary>
        /// Start the remote desktop client on the .rdp file and watch it.
        /// </summary>
        public void Connect(string name)
        {
            string client = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ClientFileName);
            Process process = new Process();
            process.StartInfo = new ProcessStartInfo(File.Exists(client) ? client : ClientFileName, "\"" + rdpFilePath + "\"");
            process.StartInfo.UseShellExecute = false;
            process.EnableRaisingEvents = true;
            process.Exited += (sender, e) =>
            {
                heartbeatTimer?.Dispose();
                // Exited is raised under the process's lock, which WaitForExit and HasExited take
                // too. The end is told from a pool thread, so a form that waits here for its own
                // thread cannot deadlock with that thread waiting on this process.
                ThreadPool.QueueUserWorkItem(state => processEnded?.Invoke(name));
            };
            process.Start();
            rdpProcess = process;
            if (!demoMode)
            {
                heartbeatTimer = new System.Threading.Timer(state => heartbeatDue?.Invoke(name, Interlocked.Increment(ref heartbeatIndex)), null, HeartbeatInterval, HeartbeatInterval);
            }
        }

        /// <summary>
        /// End the client process.
        /// </summary>
        /// <returns>true - the process was running and has ended; false - otherwise</returns>
        public bool CloseProcess()
        {
            if (!IsProcessAlive())
            {
                return false;
            }
            rdpProcess.Kill();
            return rdpProcess.WaitForExit(5000);
        }

        public bool IsProcessAlive()
        {
            return rdpProcess != null && !rdpProcess.HasExited;
        }

        public bool IsExited()
        {
            return rdpProcess != null && rdpProcess.HasExited;
        }

        public void IncrementMissedHeartbeats()
        {
            HeartbeatMissedCount++;
        }

        public void ResetMissedHeartbeats()
        {
            HeartbeatMissedCount = 0;
        }
    }
}
