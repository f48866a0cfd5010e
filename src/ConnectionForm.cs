/*
 * Drives a Krypton form that connects to servers picked in a list box and keeps their connection
 * state current. The selected item is matched by position against connectionList.Connections.
 * Positions below the DemoLinks count open a link. Any other position connects, then moves the
 * name from the available list to the connected list. Monitoring refreshes the active connections,
 * checks heartbeats and reconnects when idle. Per-connection updates and refreshes are skipped
 * while connectionList reports busy, and each of the four form methods logs any exception instead
 * of rethrowing.
 */
using ComponentFactory.Krypton.Toolkit;
using ComponentFactory.Krypton.Navigator;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Net.Http;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Security.AccessControl;
using Localization;

namespace App.Connections
{
    public partial class ConnectionForm : KryptonForm
    {
        #region delegates

        private delegate void StatusMessageDelegate(string connectionName);
        private delegate void ConnectionUpdateDelegate(string connectionName, int reconnectAttempt);
        private delegate void RefreshHandler();
        private delegate void ConnectedIconDelegate(bool connected);
        private delegate void ClearConnectedDelegate();
        private delegate void RefreshListsHandler();
        private delegate void ApplySettingsDelegate();
        private delegate void PanelVisibilityDelegate(bool showLists, bool showSettings, bool showAddress, bool showReload, bool showAbout);
        private delegate void ConnectionChangedHandler(string connectionName, bool first, bool second, bool third);

        #endregion delegates

        #region types

        /// <summary>
        /// Values are fixed explicitly; MonitorConnectionsAsync sets CurrentState to Live whenever
        /// no connection is active.
        /// </summary>
        public enum ConnectState
        {
            None = 0,
            Demo = 1,
            Live = 2,
            Disconnected = 3,
            Connected = 4,
            Closed = 5
        }

        /// <summary>
        /// Both fields must be set before ValidateAsync runs. It looks up the connection id for
        /// userName, asks connectionList to terminate that connection and returns the resulting
        /// bool; a null Form throws.
        /// </summary>
        private sealed class ConnectionValidator
        {
            public ConnectionForm Form;
            public string userName;

            internal async Task<bool> ValidateAsync()
            {
                return await Form.connectionList.TerminateConnectionAsync(userName, Form.connectionList.GetConnectionId(userName));
            }
        }

        #endregion types

        private async Task ConnectSelectedAsync()
        {
            try
            {
                // Walks by index so the same position can also address DemoLinks; the first entry
                // equal to the selection decides the outcome. A null SelectedItem throws here and
                // is only logged by the catch below.
                for (int i = 0; i < connectionList.Connections.Count(); i++)
                {
                    if (!serverListBox.SelectedItem.Equals(connectionList.Connections[i]))
                    {
                        continue;
                    }

                    // Demo links take the leading positions: with two demo links, the entry at
                    // index 1 opens DemoLinks[1], while index 2 goes on to connect.
                    if (i < connectionList.DemoLinks.Count)
                    {
                        OpenUri(connectionList.DemoLinks[i]);
                        break;
                    }

                    string connectionName = serverListBox.SelectedItem.ToString();
                    // The lists change only on a successful connect; on failure the loop still
                    // stops, since the selection was found.
                    if (await connectionList.ConnectAsync(connectionName))
                    {
                        AddConnected(connectionName);
                        RemoveAvailable(connectionName);
                        RefreshLists();
                    }
                    break;
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetString913() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        private async Task MonitorConnectionsAsync()
        {
            try
            {
                // Updated first so the count and idle check below see current connections.
                connectionList.UpdateActiveConnections();
                int activeCount = connectionList.ActiveConnections.Count;
                if (activeCount == 0)
                {
                    CurrentState = ConnectState.Live;
                }
                if (activeCount > 0)
                {
                    await connectionList.CheckHeartbeatAsync();
                }
                // Checked regardless of the active count, so this also runs after the state was
                // set to Live.
                if (connectionList.IsIdle())
                {
                    Logger.AppLogger.Info(StringTable.GetString914());
                    // Pauses first, then resumes and reconnects only while the inactivity limit is
                    // not reached; otherwise it stays paused.
                    connectionList.Boxilla.Pause();
                    if (!connectionList.InactivityReached)
                    {
                        connectionList.Boxilla.Resume();
                        await connectionList.ReconnectAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetString915() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        /// <summary>
        /// async void, so a failure cannot reach the caller and must be caught here.
        /// </summary>
        private async void ApplyConnectionUpdateAsync(string connectionName, int reconnectAttempt)
        {
            try
            {
                if (connectionList.IsBusy())
                {
                    return;
                }

                for (int i = 0; i < connectionList.ActiveConnections.Count; i++)
                {
                    // Matches the name either exactly or with the GetText019 suffix appended; the
                    // heartbeat is handled once, for the first match, using the plain name and its
                    // id.
                    if (connectionList.ActiveConnections[i].ConnectionName.Equals(connectionName)
                        || connectionList.ActiveConnections[i].ConnectionName.Equals(connectionName + StringTable.GetText019()))
                    {
                        await connectionList.HandleHeartbeatAsync(connectionName, connectionList.GetConnectionId(connectionName), reconnectAttempt);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText351() + reconnectAttempt.ToString() + StringTable.GetText352() + connectionName + StringTable.GetString916() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }

        /// <summary>
        /// async void like the update handler; the refresh is skipped entirely while the list is
        /// busy, not queued.
        /// </summary>
        private async void RefreshConnectionsAsync()
        {
            try
            {
                if (!connectionList.IsBusy())
                {
                    await connectionList.RefreshAsync();
                }
            }
            catch (Exception ex)
            {
                Logger.AppLogger.Error(StringTable.GetText354() + ex.Source);
                Logger.AppLogger.LogDebug(ex.StackTrace);
                Logger.AppLogger.LogDebug(ex.Message);
            }
        }
    }
}
