using Localization;
using System;
using System.IO;
using System.Windows.Forms;

namespace App.Connections
{
    /// <summary>
    /// The program's start, and the setup step the installer runs after it commits.
    /// </summary>
    public static class AppStartup
    {
        [STAThread]
        public static void Main()
        {
            Logger.AppLogger.ConfigureFileAppender();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ConnectionForm());
        }

        /// <summary>
        /// Copy the remote desktop client that ships beside the program into the user's
        /// application data folder, when it is missing there or when overwrite is set.
        /// </summary>
        /// <param name="overwrite">Replace a copy that is already there.</param>
        public static void EnsureHelperCopied(bool overwrite)
        {
            string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RdpConnection.ClientFileName);
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + StringTable.GetText233();
            string target = Path.Combine(folder, RdpConnection.ClientFileName);
            if (File.Exists(source) && (overwrite || !File.Exists(target)))
            {
                Directory.CreateDirectory(folder);
                File.Copy(source, target, true);
            }
        }
    }
}
