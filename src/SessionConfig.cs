/*
 * Defines the JSON shapes for one remote session's settings and for the handshake, launch,
 * statistics and session-identity messages. Json.NET maps each property to the key in its
 * JsonProperty attribute, and the classes marked OptIn serialize only those attributed members.
 * SessionConfig holds both enum and string forms of its connection type and display mode. Only the
 * string forms are serialized, and nothing in the setters keeps the two in step. ToString,
 * GetModeString and ParseMode share the mode state: GetModeString writes ModeStr from Mode,
 * ParseMode writes Mode from a string, and ToString calls GetModeString, so producing the text
 * also rewrites ModeStr.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Localization;
using Newtonsoft.Json;

namespace App.Connections {
    /// <summary>
    /// Connection settings for one session, read from and written to JSON. Most options are kept as
    /// the raw strings that appear in the JSON, and the setters store whatever they are given
    /// without checking it.
    /// </summary>
    public class SessionConfig {
        private string username;

        private string password;

        /// <summary>
        /// Held in memory only. The serialized counterpart is typeStr, and assigning one does not
        /// change the other.
        /// </summary>
        private SwitchState connectionType;

        private string typeStr;

        private string domainToken;

        private string extendDesktop;

        /// <summary>
        /// Held in memory only. GetModeString copies it into modeStr and ParseMode sets it from
        /// text; the plain setters do neither.
        /// </summary>
        private ToggleState mode;

        private string modeStr;

        private string audio;

        private string usbRedirection;

        private string persistent;

        private string networkLevelAuth;

        private string port;

        private string domain;

        private string viewOnly;

        private LevelKind compression;

        private string windowPosition;

        private string windowSize;

        /// <summary>
        /// Stored and serialized exactly as set. Only ToString passes it through
        /// CredentialProtector.
        /// </summary>
        [JsonProperty("username")]
        public string Username {
            get {
                return username;
            }
            set {
                username = value;
            }
        }

        /// <summary>
        /// Serialized under "password" in whatever form the caller assigned; the class applies no
        /// protection on this path.
        /// </summary>
        [JsonProperty("password")]
        public string Password {
            get {
                return password;
            }
            set {
                password = value;
            }
        }

        /// <summary>
        /// JsonIgnore keeps this enum out of the JSON in both directions. The wire value travels
        /// through TypeStr under "connection_type", so code that reads a config must set this
        /// property itself.
        /// </summary>
        [JsonIgnore]
        public SwitchState ConnectionType {
            get {
                return connectionType;
            }
            set {
                connectionType = value;
            }
        }

        [JsonProperty("connection_type")]
        public string TypeStr {
            get {
                return typeStr;
            }
            set {
                typeStr = value;
            }
        }

        /// <summary>
        /// The key uses a hyphen, unlike most underscore keys here, and must match the JSON text
        /// exactly for the value to bind.
        /// </summary>
        [JsonProperty("domain-token")]
        public string DomainToken {
            get {
                return domainToken;
            }
            set {
                domainToken = value;
            }
        }

        [JsonProperty("extended_desktop")]
        public string ExtendDesktop {
            get {
                return extendDesktop;
            }
            set {
                extendDesktop = value;
            }
        }

        /// <summary>
        /// Not serialized. ModeStr carries the mode in the JSON, and ParseMode or direct assignment
        /// is needed to fill this enum after reading.
        /// </summary>
        [JsonIgnore]
        public ToggleState Mode {
            get {
                return mode;
            }
            set {
                mode = value;
            }
        }

        /// <summary>
        /// Overwritten every time GetModeString runs, including the call inside ToString.
        /// </summary>
        [JsonProperty("mode")]
        public string ModeStr {
            get {
                return modeStr;
            }
            set {
                modeStr = value;
            }
        }

        [JsonProperty("audio")]
        public string Audio {
            get {
                return audio;
            }
            set {
                audio = value;
            }
        }

        /// <summary>
        /// The property name differs from the key; only "usb_redirection" matters to the JSON.
        /// </summary>
        [JsonProperty("usb_redirection")]
        public string USBR {
            get {
                return usbRedirection;
            }
            set {
                usbRedirection = value;
            }
        }

        [JsonProperty("persistent")]
        public string Persistent {
            get {
                return persistent;
            }
            set {
                persistent = value;
            }
        }

        [JsonProperty("nla")]
        public string NetworkLevelAuth {
            get {
                return networkLevelAuth;
            }
            set {
                networkLevelAuth = value;
            }
        }

        [JsonProperty("port")]
        public string Port {
            get {
                return port;
            }
            set {
                port = value;
            }
        }

        [JsonProperty("domain")]
        public string Domain {
            get {
                return domain;
            }
            set {
                domain = value;
            }
        }

        [JsonProperty("view_only")]
        public string ViewOnly {
            get {
                return viewOnly;
            }
            set {
                viewOnly = value;
            }
        }

        /// <summary>
        /// Unlike its neighbours, this setting is typed as the LevelKind enum, so a JSON value that
        /// Json.NET cannot convert to LevelKind makes deserialization fail instead of being stored
        /// as text.
        /// </summary>
        [JsonProperty("compression")]
        public LevelKind Compression {
            get {
                return compression;
            }
            set {
                compression = value;
            }
        }

        /// <summary>
        /// Hyphenated key. This value and window_size are serialized but left out of ToString.
        /// </summary>
        [JsonProperty("window-position")]
        public string window_position {
            get {
                return windowPosition;
            }
            set {
                windowPosition = value;
            }
        }

        [JsonProperty("window-size")]
        public string window_size {
            get {
                return windowSize;
            }
            set {
                windowSize = value;
            }
        }

        /// <summary>
        /// Builds a one-line text summary from localized fragments in StringTable, appended in a
        /// fixed order. Any exception thrown while building is logged and not rethrown, so the
        /// caller gets whatever text was appended before the failure.
        /// </summary>
        public override string ToString() {
            // 200 is only the starting capacity; the builder grows as needed.
            StringBuilder stringBuilder = new StringBuilder(200);
            try {
                stringBuilder.Append(StringTable.GetText248());
                // Credentials are added only when Username is non-null and differs from the
                // GetText005 entry. The != comparison on a null string does not throw, so the
                // order of the two checks does not matter.
                if (Username != StringTable.GetText005() && Username != null) {
                    // Each credential is converted to a SecureString and then passed to
                    // ProtectSecureString, so the summary holds that method's output in place of
                    // the plain text. The password part is added only together with the username.
                    stringBuilder.Append(StringTable.GetText249() + CredentialProtector.ProtectSecureString(CredentialProtector.ToSecureString(Username)) + StringTable.GetText250() + CredentialProtector.ProtectSecureString(CredentialProtector.ToSecureString(Password)) + StringTable.GetText251());
                }
                // Shows the enum name of ConnectionType, not TypeStr, so the two can disagree if
                // only one was set.
                stringBuilder.Append(StringTable.GetText252() + ConnectionType.ToString() + StringTable.GetText240());
                // Only DomainToken is skipped when null. The other string options are concatenated
                // directly, and C# concatenation treats null as an empty string, so a null setting
                // leaves its label with nothing after it.
                if (DomainToken != null) {
                    stringBuilder.Append(StringTable.GetText253() + DomainToken + StringTable.GetText240());
                }
                stringBuilder.Append(StringTable.GetText254() + ExtendDesktop + StringTable.GetText240());
                // GetModeString also assigns ModeStr, so this line changes the value that will be
                // serialized under "mode".
                stringBuilder.Append(StringTable.GetText255() + GetModeString() + StringTable.GetText240());
                stringBuilder.Append(StringTable.GetText256() + ViewOnly + StringTable.GetText240());
                // Five options go into one Append, each preceded by its own label fragment and the
                // group closed by GetText240.
                stringBuilder.Append(StringTable.GetText257() + Audio + StringTable.GetText258() + USBR + StringTable.GetText259() + Persistent + StringTable.GetText260() + NetworkLevelAuth + StringTable.GetText261() + Port + StringTable.GetText240());
                // Enum ToString gives the member name, or the number if the value matches no named
                // member.
                stringBuilder.Append(StringTable.GetText262() + Compression.ToString());
                stringBuilder.Append(StringTable.GetText263());
            } catch (Exception e) {
                Logger.AppLogger.Error(StringTable.GetText247() + e.Source);
                Logger.AppLogger.LogDebug(e.StackTrace);
                Logger.AppLogger.LogDebug(e.Message);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Maps Mode to its text and stores it in ModeStr before returning it. ModeStr is preset to
        /// the GetText264 entry, so Window and any value outside the two cases give the same
        /// result. Example: Mode = FullScreen sets ModeStr to GetText183; any other Mode leaves
        /// GetText264.
        /// </summary>
        public string GetModeString() {
            ModeStr = StringTable.GetText264();
            switch (Mode) {
                case ToggleState.Window:
                    ModeStr = StringTable.GetText264();
                    break;
                case ToggleState.FullScreen:
                    ModeStr = StringTable.GetText183();
                    break;
            }
            return ModeStr;
        }

        /// <summary>
        /// Sets Mode from text and returns it. The input is lowercased with the current culture
        /// before comparing, so it matches only when the lowercased input equals a table entry
        /// exactly. Any unmatched text, including an empty string, gives Window. A null value
        /// throws at ToLower. ModeStr is not updated here.
        /// </summary>
        public ToggleState ParseMode(string value) {
            value = value.ToLower();
            Mode = ToggleState.Window;
            if (value == StringTable.GetText264()) {
                Mode = ToggleState.Window;
            } else if (value == StringTable.GetText183()) {
                Mode = ToggleState.FullScreen;
            }
            return Mode;
        }
    }

    /// <summary>
    /// Handshake message that identifies the sending application instance, the connection, the host
    /// and the user. OptIn limits the JSON to the attributed properties.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class HandshakeRequest {
        private string mac;

        private string appId;

        private string appVersion;

        private Guid instanceId;

        private Guid connectionId;

        private string hostName;

        private string username;

        private string connectionName;

        /// <summary>
        /// A plain counter carried as given. Nothing here increments it, and an unset value
        /// serializes as 0.
        /// </summary>
        private int sequenceNumber;

        [JsonProperty("mac")]
        public string Mac {
            get {
                return mac;
            }
            set {
                mac = value;
            }
        }

        [JsonProperty("app_id")]
        public string AppID {
            get {
                return appId;
            }
            set {
                appId = value;
            }
        }

        [JsonProperty("app_version")]
        public string AppVersion {
            get {
                return appVersion;
            }
            set {
                appVersion = value;
            }
        }

        [JsonProperty("instance_id")]
        public Guid InstanceID {
            get {
                return instanceId;
            }
            set {
                instanceId = value;
            }
        }

        [JsonProperty("connection_id")]
        public Guid ConnectionID {
            get {
                return connectionId;
            }
            set {
                connectionId = value;
            }
        }

        [JsonProperty("hostname")]
        public string HostName {
            get {
                return hostName;
            }
            set {
                hostName = value;
            }
        }

        [JsonProperty("username")]
        public string Username {
            get {
                return username;
            }
            set {
                username = value;
            }
        }

        [JsonProperty("connection_name")]
        public string ConnectionName {
            get {
                return connectionName;
            }
            set {
                connectionName = value;
            }
        }

        [JsonProperty("seq_num")]
        public int SequenceNumber {
            get {
                return sequenceNumber;
            }
            set {
                sequenceNumber = value;
            }
        }
    }

    /// <summary>
    /// Launch message with the same identity fields as HandshakeRequest minus the username, plus
    /// command-line parameters. Without OptIn, Json.NET's default mode would also serialize any
    /// public property that lacks an attribute. Here every property carries JsonProperty, so the
    /// output keys are the same as they would be under OptIn.
    /// </summary>
    public class LaunchRequest {
        private string mac;

        private string appId;

        private string appVersion;

        private Guid instanceId;

        private Guid connectionId;

        private string hostName;

        private string connectionName;

        private int sequenceNumber;

        /// <summary>
        /// Kept as a single string. No splitting or quoting is done in this class.
        /// </summary>
        private string cliParams;

        [JsonProperty("mac")]
        public string Mac {
            get {
                return mac;
            }
            set {
                mac = value;
            }
        }

        [JsonProperty("app_id")]
        public string AppID {
            get {
                return appId;
            }
            set {
                appId = value;
            }
        }

        [JsonProperty("app_version")]
        public string AppVersion {
            get {
                return appVersion;
            }
            set {
                appVersion = value;
            }
        }

        [JsonProperty("instance_id")]
        public Guid InstanceID {
            get {
                return instanceId;
            }
            set {
                instanceId = value;
            }
        }

        [JsonProperty("connection_id")]
        public Guid ConnectionID {
            get {
                return connectionId;
            }
            set {
                connectionId = value;
            }
        }

        [JsonProperty("hostname")]
        public string HostName {
            get {
                return hostName;
            }
            set {
                hostName = value;
            }
        }

        [JsonProperty("connection_name")]
        public string ConnectionName {
            get {
                return connectionName;
            }
            set {
                connectionName = value;
            }
        }

        [JsonProperty("seq_num")]
        public int SequenceNumber {
            get {
                return sequenceNumber;
            }
            set {
                sequenceNumber = value;
            }
        }

        [JsonProperty("cli_params")]
        public string Cli_params {
            get {
                return cliParams;
            }
            set {
                cliParams = value;
            }
        }
    }

    /// <summary>
    /// Statistics report sent for one application instance. Despite its key, "connection_list_json"
    /// holds a single ConnectionEntry, which Json.NET writes as a nested object, not as an array or
    /// an embedded string.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class StatsReport {
        private string mac;

        private Guid instanceId;

        private ConnectionEntry connectionStats;

        [JsonProperty("mac")]
        public string Mac {
            get {
                return mac;
            }
            set {
                mac = value;
            }
        }

        [JsonProperty("instance_id")]
        public Guid InstanceID {
            get {
                return instanceId;
            }
            set {
                instanceId = value;
            }
        }

        [JsonProperty("connection_list_json")]
        public ConnectionEntry ConnectionStats {
            get {
                return connectionStats;
            }
            set {
                connectionStats = value;
            }
        }
    }

    /// <summary>
    /// One connection's name and type, with its traffic counters nested under "stats". A null Stats
    /// serializes as JSON null.
    /// </summary>
    public class ConnectionEntry {
        private string name;

        private string type;

        private TrafficStats stats;

        [JsonProperty("name")]
        public string Name {
            get {
                return name;
            }
            set {
                name = value;
            }
        }

        [JsonProperty("type")]
        public string Type {
            get {
                return type;
            }
            set {
                type = value;
            }
        }

        [JsonProperty("stats")]
        public TrafficStats Stats {
            get {
                return stats;
            }
            set {
                stats = value;
            }
        }
    }

    /// <summary>
    /// Traffic counters, all kept as strings. The JSON therefore carries string values, and no
    /// numeric parsing or range check happens here.
    /// </summary>
    public class TrafficStats {
        private string bandwidthIn;

        private string bandwidthOut;

        private string droppedPacketsIn;

        private string droppedPacketsOut;

        [JsonProperty("bandwidth_in")]
        public string BandwidthIn {
            get {
                return bandwidthIn;
            }
            set {
                bandwidthIn = value;
            }
        }

        /// <summary>
        /// The property name differs from its key; the key "bandwidth_out" is what appears in the
        /// JSON.
        /// </summary>
        [JsonProperty("bandwidth_out")]
        public string BW_out {
            get {
                return bandwidthOut;
            }
            set {
                bandwidthOut = value;
            }
        }

        [JsonProperty("dropped_packets_in")]
        public string DroppedPacketsIn {
            get {
                return droppedPacketsIn;
            }
            set {
                droppedPacketsIn = value;
            }
        }

        /// <summary>
        /// Serialized under "dropped_packets_out"; renaming the property does not change the JSON,
        /// but editing the key does.
        /// </summary>
        [JsonProperty("dropped_packets_out")]
        public string DP_out {
            get {
                return droppedPacketsOut;
            }
            set {
                droppedPacketsOut = value;
            }
        }
    }

    /// <summary>
    /// Session identity covering the application instance, the connection and the host. It carries
    /// the same keys as HandshakeRequest minus "username" and "seq_num".
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class SessionInfo {
        private string mac;

        private string appId;

        private string appVersion;

        private Guid instanceId;

        private Guid connectionId;

        private string hostName;

        private string connectionName;

        [JsonProperty("mac")]
        public string Mac {
            get {
                return mac;
            }
            set {
                mac = value;
            }
        }

        [JsonProperty("app_id")]
        public string AppID {
            get {
                return appId;
            }
            set {
                appId = value;
            }
        }

        [JsonProperty("app_version")]
        public string AppVersion {
            get {
                return appVersion;
            }
            set {
                appVersion = value;
            }
        }

        [JsonProperty("instance_id")]
        public Guid InstanceID {
            get {
                return instanceId;
            }
            set {
                instanceId = value;
            }
        }

        [JsonProperty("connection_id")]
        public Guid ConnectionID {
            get {
                return connectionId;
            }
            set {
                connectionId = value;
            }
        }

        [JsonProperty("hostname")]
        public string HostName {
            get {
                return hostName;
            }
            set {
                hostName = value;
            }
        }

        [JsonProperty("connection_name")]
        public string ConnectionName {
            get {
                return connectionName;
            }
            set {
                connectionName = value;
            }
        }
    }

    /// <summary>
    /// Same keys as SessionInfo plus "cli_params", without OptIn. Note that the property is AppId
    /// here while other classes use AppID; both serialize as "app_id".
    /// </summary>
    public class LaunchSessionInfo {
        private string mac;

        private string appId;

        private string appVersion;

        private Guid instanceId;

        private Guid connectionId;

        private string hostName;

        private string connectionName;

        private string cliParams;

        [JsonProperty("mac")]
        public string Mac {
            get {
                return mac;
            }
            set {
                mac = value;
            }
        }

        [JsonProperty("app_id")]
        public string AppId {
            get {
                return appId;
            }
            set {
                appId = value;
            }
        }

        [JsonProperty("app_version")]
        public string AppVersion {
            get {
                return appVersion;
            }
            set {
                appVersion = value;
            }
        }

        [JsonProperty("instance_id")]
        public Guid InstanceID {
            get {
                return instanceId;
            }
            set {
                instanceId = value;
            }
        }

        [JsonProperty("connection_id")]
        public Guid ConnectionID {
            get {
                return connectionId;
            }
            set {
                connectionId = value;
            }
        }

        [JsonProperty("hostname")]
        public string HostName {
            get {
                return hostName;
            }
            set {
                hostName = value;
            }
        }

        [JsonProperty("connection_name")]
        public string ConnectionName {
            get {
                return connectionName;
            }
            set {
                connectionName = value;
            }
        }

        [JsonProperty("cli_params")]
        public string Cli_params {
            get {
                return cliParams;
            }
            set {
                cliParams = value;
            }
        }
    }

    /// <summary>
    /// Identity of a client instance and its named connection, with no "connection_id" key, unlike
    /// SessionInfo.
    /// </summary>
    public class ClientSessionInfo {
        private string mac;

        private string appId;

        private string appVersion;

        private Guid instanceId;

        private string hostName;

        private string connectionName;

        [JsonProperty("mac")]
        public string Mac {
            get {
                return mac;
            }
            set {
                mac = value;
            }
        }

        [JsonProperty("app_id")]
        public string AppId {
            get {
                return appId;
            }
            set {
                appId = value;
            }
        }

        [JsonProperty("app_version")]
        public string AppVersion {
            get {
                return appVersion;
            }
            set {
                appVersion = value;
            }
        }

        [JsonProperty("instance_id")]
        public Guid InstanceID {
            get {
                return instanceId;
            }
            set {
                instanceId = value;
            }
        }

        [JsonProperty("hostname")]
        public string HostName {
            get {
                return hostName;
            }
            set {
                hostName = value;
            }
        }

        [JsonProperty("connection_name")]
        public string ConnectionName {
            get {
                return connectionName;
            }
            set {
                connectionName = value;
            }
        }
    }

    /// <summary>
    /// Identity of the host-side application instance only: MAC, app id, version, instance id and
    /// host name, with no connection fields.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class HostSessionInfo {
        private string mac;

        private string appId;

        private string appVersion;

        private Guid instanceId;

        private string hostName;

        [JsonProperty("mac")]
        public string Mac {
            get {
                return mac;
            }
            set {
                mac = value;
            }
        }

        [JsonProperty("app_id")]
        public string AppID {
            get {
                return appId;
            }
            set {
                appId = value;
            }
        }

        [JsonProperty("app_version")]
        public string AppVersion {
            get {
                return appVersion;
            }
            set {
                appVersion = value;
            }
        }

        [JsonProperty("instance_id")]
        public Guid InstanceID {
            get {
                return instanceId;
            }
            set {
                instanceId = value;
            }
        }

        [JsonProperty("hostname")]
        public string HostName {
            get {
                return hostName;
            }
            set {
                hostName = value;
            }
        }
    }
}
