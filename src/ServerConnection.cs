namespace App.Connections
{
    public class ServerConnection
    {
        //Properties
        public string Command
        {
            get
            {
                return this.command;
            }
            private set
            {
                this.command = value;
            }
        }

        public string ConnectionName
        {
            get
            {
                return this.connectionName;
            }
            private set
            {
                this.connectionName = value;
            }
        }

        public string IpAddress
        {
            get
            {
                return this.ipAddress;
            }
            private set
            {
            }
        }

        public string EncryptedString
        {
            get
            {
                return this.encryptedString;
            }
            private set
            {
            }
        }

        //Non-Strings
        private string[] values;

        /// <summary>
        /// Returns the kept empty array itself. Otherwise it builds a new four-entry array.
        /// </summary>
        public string[] ToArray()
        {
            if (values != null)
            {
                return values;
            }

            return new[] { this.Command, this.IpAddress, this.ConnectionName, this.EncryptedString };
        }

        //Strings
        private string ipAddress = Localization.StringTable.GetText000();

        private string encryptedString = Localization.StringTable.GetText001();

        private string command;

        private string connectionName;

        //Constructors
        public ServerConnection(string[] commands)
        {
            // A null or empty array is kept and all fields keep their defaults. Any other array
            // needs at least four entries, or the indexing below throws.
            if (commands == null || commands.Length == 0)
            {
                this.values = commands;
                return;
            }

            // Order is command, address, name, credential, matching ToArray.
            this.Command = commands[0];
            // Written to the field because the IpAddress setter stores nothing.
            this.ipAddress = commands[1];
            this.ConnectionName = commands[2];
            this.encryptedString = commands[3];
        }

        /// <summary>
        /// Address and credential keep their string-table defaults.
        /// </summary>
        public ServerConnection(string command, string connectionName)
        {
            this.Command = command;
            this.ConnectionName = connectionName;
        }

        public ServerConnection()
        {
            this.Command = Localization.StringTable.GetText002();
            this.ConnectionName = Localization.StringTable.GetText003();
        }
    }
}
