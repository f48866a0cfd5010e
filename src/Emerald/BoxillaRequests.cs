/*
 * Request bodies that Newtonsoft.Json serializes under snake_case keys: a heartbeat identifies one
 * connection with its own ID, name, user and sequence number, while a connectivity check carries
 * only the client and host fields the two share.
 */
using Newtonsoft.Json;
using System;

namespace Emerald {
    /// <summary>
    /// With OptIn, only members marked JsonProperty are written, so a new property without the
    /// attribute is left out of the JSON.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class BoxillaConnectionHeartbeatRequest {
        [JsonProperty("mac")]
        public string Mac { get; set; }

        [JsonProperty("app_id")]
        public string AppID { get; set; }

        [JsonProperty("app_version")]
        public string AppVersion { get; set; }

        [JsonProperty("instance_id")]
        public Guid InstanceID { get; set; }

        [JsonProperty("connection_id")]
        public Guid ConnectionID { get; set; }

        [JsonProperty("hostname")]
        public string HostName { get; set; }

        [JsonProperty("username")]
        public string Username { get; set; }

        [JsonProperty("connection_name")]
        public string ConnectionName { get; set; }

        [JsonProperty("seq_num")]
        public int SequenceNumber { get; set; }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class BoxillaConnectivityCheckRequest {
        [JsonProperty("mac")]
        public string Mac { get; set; }

        [JsonProperty("app_id")]
        public string AppID { get; set; }

        [JsonProperty("app_version")]
        public string AppVersion { get; set; }

        [JsonProperty("instance_id")]
        public Guid InstanceID { get; set; }

        [JsonProperty("hostname")]
        public string HostName { get; set; }
    }

    /// <summary>
    /// Members take implicit values from 0 in declaration order, so inserting or reordering one
    /// changes the numbers of those after it.
    /// </summary>
    public enum BoxillaAPI {
        Login,
        Logout,
        Launch,
        Terminate,
        Heartbeat,
        Connectivity
    }
}
