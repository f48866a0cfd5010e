namespace App.Connections
{
    using Localization;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Object specific to serializing data in and out of zRA_Setarile JSON
    /// </summary>
    public class ConfigManager
    {
        public List<string> Entries;
        public ApiResponse Settings;
        public JsonSerializerSettings JsonSettings;

        private object thisLock = new object();
        public ConfigManager()
        {
            lock (thisLock)
            {
                Entries = new List<string>();
                Settings = new ApiResponse();
                JsonSettings = new JsonSerializerSettings();
            }

        }

        /// <summary>
        /// Never throws: every failure is logged and whatever Settings holds is returned. That may
        /// be null, a partly repaired object, or the value from an earlier call.
        /// </summary>
        public ApiResponse Deserialize(string jsonInput)
        {
            try
            {
                // The error handler marks each error handled, so bad fields are skipped instead of
                // aborting the whole read. These settings replace JsonSettings, so
                // Serialize(ApiResponse) reuses them afterwards.
                this.JsonSettings = new JsonSerializerSettings()
                {
                    Error = (se, ev) => { ev.ErrorContext.Handled = true; },
                    NullValueHandling = NullValueHandling.Ignore
                };
                // Empty input yields null and reaches the else branch. If this call throws,
                // Settings is not reassigned and the previous value is returned.
                this.Settings = JsonConvert.DeserializeObject<ApiResponse>(jsonInput, this.JsonSettings);

                if (this.Settings != null)
                {
                    if (this.Settings.Data != null)
                    {
                        #region LicenseCount Number Cast
                        //3. It has License Count string and number conversion.
                        if (this.Settings.Data.LicenseCountStr != null)
                        {
                            // A value outside -32768..32767 or a non-number throws. For example,
                            // "12" gives 12 but "40000" overflows. The catch below then skips the
                            // connection and enum repairs.
                            this.Settings.Data.LicenseCount = Convert.ToInt16(this.Settings.Data.LicenseCountStr);
                        }
                        #endregion

                        #region ConnectionString Object List Deserialization
                        //2. It has a custom property for Connection list which may normally contain an empty object,
                        //which is not a valid string: {"Connections":[{}]}
                        //So we check if there are no connections values (or the count of a generated RetailerConnections string array is 0)
                        if (this.Settings.Data.Connections != null && this.Settings.Data.Connections.Count() == 0)
                        {
                            // The typed result has lost the entries, so the raw text is parsed
                            // again. Invalid JSON throws here and lands in the catch.
                            JObject jO = JObject.Parse(jsonInput);
                            //Iterate keys in the retrieved object
                            foreach (KeyValuePair<string, JToken> jParentKeyValue in jO)
                            {
                                if (jParentKeyValue.Key == StringTable.GetText265() && jParentKeyValue.Value.First.ToString().Contains(StringTable.GetText266()))
                                {
                                    // Connections is sized from the array under the matched key.
                                    int arraySize = jParentKeyValue.Value.First.First.Count();
                                    this.Settings.Data.Connections = new string[arraySize];
                                    // The entries are read from that same array.
                                    JArray connectionsChildArray = JArray.Parse(jParentKeyValue.Value.First.First.ToString());

                                    int i = 0;
                                    foreach (JToken node in connectionsChildArray)
                                    {
                                        // A JSON null gives a null entry. An object or array
                                        // element cannot convert to string, so it throws into the
                                        // catch.
                                        this.Settings.Data.Connections[i] = (string)node;
                                        i++;
                                    }
                                }
                            }
                        }
                        #endregion

                        #region Enums
                        //1. It has a connection type as string, which breaks when trying to deserialize as an enum.
                        //Implemented solution to explicitly check the string passed and set the enum property to the corresponding enum value.
                        if (this.Settings.Data.ConnectionParams != null)
                        {
                            if (this.Settings.Data.ConnectionParams.TypeStr != null)
                            {
                                // Only this exact string selects SOAP. Any other non-null text,
                                // including an empty string, selects IP.
                                if (this.Settings.Data.ConnectionParams.TypeStr == StringTable.GetText267())
                                {
                                    this.Settings.Data.ConnectionParams.ConnectionType = SwitchState.SOAP;
                                }
                                else
                                {
                                    this.Settings.Data.ConnectionParams.ConnectionType = SwitchState.IP;
                                }
                            }

                            /*4 - Implemented solution to explicitly check the string passed and set the enum property to the corresponding enum value.
                            */
                            if (this.Settings.Data.ConnectionParams.ModeStr != null)
                            {
                                this.Settings.Data.ConnectionParams.ParseMode(this.Settings.Data.ConnectionParams.ModeStr);
                            }
                        }
                        #endregion
                    }
                }
                else
                {
                    // This goes through LogDebug, so the message is written encrypted.
                    Logger.AppLogger.LogDebug(StringTable.GetText268());
                }
            }
            catch (Exception ex)
            {
                // Only the exception source goes to the Error level. The stack trace and message
                // are written at Debug.
                Logger.AppLogger.Error(string.Format(StringTable.GetText269(), ex.Source));
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }

            return this.Settings;
        }

        public string Serialize(ClientCredentials input)
        {
            return JsonConvert.SerializeObject(input);
        }

        public string Serialize(ClientInfo input)
        {
            return JsonConvert.SerializeObject(input);
        }

        public string Serialize(ClientRegistration input)
        {
            return JsonConvert.SerializeObject(input);
        }

        public string Serialize(ClientInfoBasic input)
        {
            return JsonConvert.SerializeObject(input);
        }

        public string Serialize(StatsReport input)
        {
            return JsonConvert.SerializeObject(input);
        }

        public string Serialize(HandshakeRequest input)
        {
            return JsonConvert.SerializeObject(input);
        }

        public string Serialize(LaunchRequest input)
        {
            return JsonConvert.SerializeObject(input);
        }

        public string Serialize(SessionInfo input)
        {
            return JsonConvert.SerializeObject(input);
        }

        public string Serialize(LaunchSessionInfo input)
        {
            return JsonConvert.SerializeObject(input);
        }

        public string Serialize(ClientSessionInfo input)
        {
            return JsonConvert.SerializeObject(input);
        }

        public string Serialize(HostSessionInfo input)
        {
            return JsonConvert.SerializeObject(input);
        }

        /// <summary>
        /// Serializes the given object into json using the settings object JsonSettings,
        /// ignoring null values.
        /// </summary>
        public string Serialize(ApiResponse input)
        {
            // This changes the shared settings. After a Deserialize they also carry the
            // error-swallowing handler, so serialization errors are skipped as well.
            this.JsonSettings.NullValueHandling = NullValueHandling.Ignore;
            return JsonConvert.SerializeObject(input, this.JsonSettings);
        }
    }
}
