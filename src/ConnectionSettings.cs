/*
 * Holds connection entries as ten parallel lists, where the entry for one connection sits at the
 * same index in every list. LoadDemo clears the lists and then fills them from an embedded demo
 * resource, parsed line by line as comma-separated fields. DisableDemo clears the lists and drops
 * the flag. FindConnectionIndex turns a connection name into the index used to read the other
 * lists, so every list must grow and shrink in step for those reads to line up.
 */
using Localization;
using System;
using System.Collections.Generic;
using System.Linq;
namespace App.Connections
{
    public class ConnectionSettings
    {
        /// <summary>
        /// Set only by LoadDemo and DisableDemo; true once at least one demo line has been parsed.
        /// </summary>
        private bool demo;

        /// <summary>
        /// Connection names, which are the lookup keys for FindConnectionIndex; the index found
        /// here selects the matching entry in each other list.
        /// </summary>
        private List<string> connections;

        private List<string> ipAddresses;

        private List<string> usernames;

        private List<string> passwords;

        private List<string> ports;

        private List<string> domainTokens;

        private List<string> extendDesktop;

        /// <summary>
        /// Stored as booleans, unlike the view-only and extend-desktop lists, which hold one of two
        /// table strings.
        /// </summary>
        private List<bool> sharedMode;

        private List<string> viewOnlyMode;

        private List<SwitchState> connectionTypes;

        public bool Demo
        {
            get
            {
                return this.demo;
            }
            private set
            {
                this.demo = value;
            }
        }

        public List<string> Connections
        {
            get
            {
                return this.connections;
            }
            private set
            {
                this.connections = value;
            }
        }

        public List<string> IPAddresses
        {
            get
            {
                return this.ipAddresses;
            }
            private set
            {
                this.ipAddresses = value;
            }
        }

        public List<string> Username
        {
            get
            {
                return this.usernames;
            }
            private set
            {
                this.usernames = value;
            }
        }

        public List<string> Password
        {
            get
            {
                return this.passwords;
            }
            set
            {
                this.passwords = value;
            }
        }

        public List<string> Port
        {
            get
            {
                return this.ports;
            }
            set
            {
                this.ports = value;
            }
        }

        public List<string> DomainToken
        {
            get
            {
                return this.domainTokens;
            }
            private set
            {
                this.domainTokens = value;
            }
        }

        public List<string> ExtendDesktop
        {
            get
            {
                return this.extendDesktop;
            }
            private set
            {
                this.extendDesktop = value;
            }
        }

        public List<bool> SharedMode
        {
            get
            {
                return this.sharedMode;
            }
            private set
            {
                this.sharedMode = value;
            }
        }

        public List<string> ViewOnlyMode
        {
            get
            {
                return this.viewOnlyMode;
            }
            private set
            {
                this.viewOnlyMode = value;
            }
        }

        public List<SwitchState> ConnectionTypes
        {
            get
            {
                return this.connectionTypes;
            }
            set
            {
                this.connectionTypes = value;
            }
        }

        /// <summary>
        /// All lists start empty rather than null, so Add and Clear can be called on them right
        /// away.
        /// </summary>
        public ConnectionSettings()
        {
            this.Demo = false;
            this.Connections = new List<string>();
            this.IPAddresses = new List<string>();
            this.Username = new List<string>();
            this.Password = new List<string>();
            this.Port = new List<string>();
            this.DomainToken = new List<string>();
            this.ExtendDesktop = new List<string>();
            this.SharedMode = new List<bool>();
            this.ViewOnlyMode = new List<string>();
            this.ConnectionTypes = new List<SwitchState>();
        }

        /// <summary>
        /// Clearing first means a repeated load replaces the entries instead of appending a second
        /// copy. Returns the parse result, which is also stored in Demo.
        /// </summary>
        public bool LoadDemo()
        {
            Logger.AppLogger.Info(StringTable.GetText176());
            this.ClearLists();
            this.Demo = this.ParseDemoData();
            return this.Demo;
        }

        /// <summary>
        /// Leaves the lists empty, so a later FindConnectionIndex returns 0 with nothing behind
        /// that index.
        /// </summary>
        public void DisableDemo()
        {
            Logger.AppLogger.Info(StringTable.GetText177());
            this.Demo = false;
            this.ClearLists();
        }

        /// <summary>
        /// A failure here is logged and swallowed, not rethrown, so parsing goes on with the
        /// following fields.
        /// </summary>
        private void AddConnection(string name)
        {
            try
            {
                this.Connections.Add(name);
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText178() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        /// <summary>
        /// Each accepted line adds exactly one entry to each of the ten lists, which keeps them
        /// aligned by index. A line is whatever lies between Environment.NewLine sequences in the
        /// resource text.
        /// </summary>
        private bool ParseDemoData()
        {
            bool result = false;
            try
            {
                string[] lines = AppResources.EmeraldDemoMode.Split(new string[]
                {
                    Environment.NewLine
                }, StringSplitOptions.None);
                for (int i = 0; i < lines.Length; i++)
                {
                    // Any line containing a percent sign anywhere is skipped without a log entry.
                    if (!lines[i].Contains("%"))
                    {
                        bool isRemoteViewEvo = false;
                        string[] fields = lines[i].Split(new char[]
                        {
                            ','
                        });
                        // Lines with fewer than nine fields are logged as errors and skipped. For
                        // example, "a,b,c,d,e,f,g,h" splits into eight fields and is rejected. A
                        // blank line gives one field and is also logged.
                        if (fields.Count<string>() >= 9)
                        {
                            this.AddConnection(fields[0]);
                            // The type field is lowercased before it is compared with the table
                            // text. Only a match gives Evo; any other value, including an empty
                            // field, gives RemoteViewEvo.
                            if (fields[1].ToLower() == StringTable.GetText179())
                            {
                                this.ConnectionTypes.Add(SwitchState.Evo);
                                isRemoteViewEvo = false;
                            }
                            else
                            {
                                this.ConnectionTypes.Add(SwitchState.RemoteViewEvo);
                                isRemoteViewEvo = true;
                            }
                            this.IPAddresses.Add(fields[2]);
                            this.Username.Add(fields[3]);
                            this.Password.Add(fields[4]);
                            this.Port.Add(fields[5]);
                            this.DomainToken.Add(fields[6]);
                            // View-only and extend-desktop use the same lowercase comparison and
                            // store one of two table strings rather than a bool.
                            if (fields[7].ToLower() == StringTable.GetText180())
                            {
                                this.ViewOnlyMode.Add(StringTable.GetText181());
                            }
                            else
                            {
                                this.ViewOnlyMode.Add(StringTable.GetText182());
                            }
                            if (fields[8].ToLower() == StringTable.GetText180())
                            {
                                this.ExtendDesktop.Add(StringTable.GetText181());
                            }
                            else
                            {
                                this.ExtendDesktop.Add(StringTable.GetText182());
                            }
                            if (isRemoteViewEvo)
                            {
                                // The shared flag is read only for RemoteViewEvo rows and only
                                // when a tenth field exists. The Length check keeps a nine-field
                                // line from indexing past the end of the array.
                                if (fields.Length > 9 && fields[9].ToLower() == StringTable.GetText183())
                                {
                                    this.SharedMode.Add(true);
                                }
                                else
                                {
                                    this.SharedMode.Add(false);
                                }
                            }
                            else
                            {
                                this.SharedMode.Add(false);
                            }
                            // Once any line is accepted the result stays true, even if later lines
                            // are rejected.
                            result = true;
                        }
                        else
                        {
                            Logger.AppLogger.Error(StringTable.GetText184());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Entries added before the exception stay in the lists, yet Demo is reported as
                // false.
                result = false;
                Logger.AppLogger.Error(StringTable.GetText185() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Scans the whole list and keeps the last match, so a duplicated name resolves to its
        /// later index. For names ["A","B","A"] and "A", the result is 2.
        /// </summary>
        public int FindConnectionIndex(string name)
        {
            // 0 is returned both for a match at the first entry and for no match or an empty list,
            // so callers cannot tell these cases apart.
            int result = 0;
            try
            {
                for (int i = 0; i < this.Connections.Count<string>(); i++)
                {
                    if (this.Connections[i] == name)
                    {
                        result = i;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText186() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Empties all ten lists but leaves Demo unchanged, so callers that also need to reset the
        /// flag must set it themselves, as DisableDemo does.
        /// </summary>
        public void ClearLists()
        {
            this.Connections.Clear();
            this.IPAddresses.Clear();
            this.Username.Clear();
            this.Password.Clear();
            this.DomainToken.Clear();
            this.ExtendDesktop.Clear();
            this.ViewOnlyMode.Clear();
            this.SharedMode.Clear();
            this.ConnectionTypes.Clear();
            this.Port.Clear();
        }
    }
}
