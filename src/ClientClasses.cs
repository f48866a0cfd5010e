/*
 * Defines the JSON shapes exchanged with a connection server: client identity and credential
 * payloads going out, and an ApiResponse envelope whose Data holds a ConnectionData. Json.NET maps
 * each property to the snake_case name in its JsonProperty attribute, and classes marked OptIn
 * serialize only those attributed members. ConnectionData also builds a short localized summary
 * for logging in ToString. That summary caps the connection list and passes the manager token
 * through CredentialProtector instead of writing it out directly.
 */
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Localization;

namespace App.Connections
{
  [JsonObject(MemberSerialization.OptIn)]
  public class ClientCredentials
  {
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
    [JsonProperty("username")]
    public string Username { get; set; }
    [JsonProperty("password")]
    public string Password { get; set; }
  }
  /// <summary>
  /// Unlike its siblings, this class has no OptIn attribute, so Json.NET uses its default opt-out
  /// mode. Every public property here is attributed anyway, so its wire names match
  /// ClientInfoBasic.
  /// </summary>
  public class ClientInfo
  {
    [JsonProperty("mac")]
    public string Mac { get; set; }
    [JsonProperty("app_id")]
    public string CliID { get; set; }
    [JsonProperty("app_version")]
    public string AppVersion { get; set; }
    [JsonProperty("instance_id")]
    public Guid InstanceID { get; set; }
    [JsonProperty("hostname")]
    public string HostName { get; set; }
    [JsonProperty("cli_params")]
    public string Cli_params { get; set; }
  }
  [JsonObject(MemberSerialization.OptIn)]
  public class ClientInfoBasic
  {
    [JsonProperty("mac")]
    public string Mac { get; set; }
    [JsonProperty("app_id")]
    public string CliID { get; set; }
    [JsonProperty("app_version")]
    public string AppVersion { get; set; }
    [JsonProperty("instance_id")]
    public Guid InstanceID { get; set; }
    [JsonProperty("hostname")]
    public string HostName { get; set; }
    [JsonProperty("cli_params")]
    public string Cli_params { get; set; }
  }

  [JsonObject(MemberSerialization.OptIn)]
  public class ClientRegistration
  {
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
    [JsonProperty("username")]
    public string Username { get; set; }
  }

  [JsonObject(MemberSerialization.OptIn)]
  public class ApiResponse
  {
    [JsonProperty("code")]
    public int Code { get; set; }

    [JsonProperty("status")]
    public string Status { get; set; }

    [JsonProperty("data")]
    public ConnectionData Data { get; set; }

    [JsonProperty("errors")]
    public string[] Errors { get; set; }
  }

  public class ConnectionData
  {
    /// <summary>
    /// This property is kept out of JSON, because the license count travels as the string
    /// LicenseCountStr. Nothing in this class fills it from that string, so it holds only what a
    /// caller assigns.
    /// </summary>
    [JsonIgnore]
    public int LicenseCount { get; set; }
    [JsonProperty("License_Count")]
    public string LicenseCountStr { get; set; }
    [JsonProperty("connections")]
    public string[] Connections { get; set; }
    [JsonProperty("message")]
    public string Message { get; set; }
    [JsonProperty("connection_name")]
    public string ConnectionName { get; set; }
    [JsonProperty("target_addr")]
    public string ConnectionIP { get; set; }
    [JsonProperty("connection_params")]
    public SessionConfig ConnectionParams { get; set; }
    [JsonProperty("mgr_token")]
    public string ManagerToken { get; set; }
    [JsonProperty("jwt")]
    public string JWT { get; set; }
    [JsonProperty("Active_Directory_Support")]
    public bool ActiveDirectorySupport { get; set; }
    [JsonProperty("seq_num")]
    public int SequenceNumber { get; set; }
    [JsonProperty("connection_id")]
    public Guid ConnectionID { get; set; }

    /// <summary>
    /// Builds the summary piece by piece and skips each section whose source is null. Any exception
    /// is logged, and the text built up to that point is still returned rather than rethrown.
    /// </summary>
    public override string ToString()
    {
      StringBuilder s = new StringBuilder(200);
      try
      {
        if (Connections != null)
        {
          s.Append(StringTable.GetText239());
          for (int i = 0; i < Connections.Count(); i++)
          {
            // At most ten names are listed. With 12 connections, indices 0 to 9 are appended, each
            // followed by the separator text. At index 10 the overflow text is appended and the
            // loop ends.
            if (i < 10)
            {
              // The last name gets no separator. With 3 connections, names 0 and 1 are followed by
              // the separator and name 2 is not.
              if (i == Connections.Count() - 1)
                s.Append(Connections[i]);
              else
                s.Append(Connections[i] + StringTable.GetText240());
            }
            else
            {
              s.Append(StringTable.GetText241());
              break;
            }
          }
          s.Append(StringTable.GetText242());
        }
        if (LicenseCountStr != null)
          s.Append(StringTable.GetText243() + LicenseCountStr + StringTable.GetText240());
        if (Message != null)
          s.Append(StringTable.GetText244() + Message + StringTable.GetText240());
        // The raw token is never appended. It is first turned into a SecureString and passed
        // through ProtectSecureString, and that result is what appears in the text.
        if (ManagerToken != null)
          s.Append(StringTable.GetText245() + CredentialProtector.ProtectSecureString(CredentialProtector.ToSecureString(ManagerToken)) + StringTable.GetText240());
        if (ConnectionParams != null)
          s.Append(StringTable.GetText246() + ConnectionParams.ToString());
      }
      catch (Exception ex)
      {
        // Only the exception source goes to the error log, while the stack trace and message go to
        // debug output.
        Logger.AppLogger.Error(StringTable.GetText247() + ex.Source);
        Logger.AppLogger.LogDebug(ex.StackTrace);
        Logger.AppLogger.LogDebug(ex.Message);
      }
      return s.ToString();
    }
  }
}
