// Stand-in for the remote desktop client that RdpConnection starts on a connection's .rdp file.
// No remote desktop can be reached here: it reads the file it is given, shows which host, port
// and user it would connect to, and stays open like a session window until it is closed or killed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace RdpClient
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(args[0]))
            {
                string[] parts = line.Split(new[] { ':' }, 3);
                if (parts.Length == 3)
                {
                    settings[parts[0]] = parts[2];
                }
            }
            string host, port, user;
            settings.TryGetValue("full address", out host);
            settings.TryGetValue("server port", out port);
            settings.TryGetValue("username", out user);
            Form window = new Form();
            window.Text = Path.GetFileNameWithoutExtension(args[0]) + " - " + host;
            window.Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                Text = "Host: " + host + Environment.NewLine + "Port: " + port + Environment.NewLine + "User: " + user
            });
            Application.Run(window);
        }
    }
}
