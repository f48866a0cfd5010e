/*
 * Tests how demo rows are parsed into connection settings, how the remote session manager starts,
 * closes and reports the end of a desktop client, how missed heartbeats and mode flags behave, and
 * how the server session checks certificates, runs its timer and reads responses. DemoText swaps a
 * static resource field, and SessionTests collects ended names from a callback that runs on
 * another thread. The session tests always call LoadDemoMode before ConnectAsync, then wait until
 * IsBusy is false before they read ActiveConnections.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Threading.Tasks;
using App.Connections;
using Localization;
using Newtonsoft.Json.Linq;
using Xunit;

// The tests share the settings, the embedded resources and the display, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace App.Tests
{
    /// <summary>
    /// The first test reads the built-in demo rows; the second swaps in its own text through
    /// DemoText to test which rows are dropped.
    /// </summary>
    public class DemoDataTests
    {
        /// <summary>
        /// Answers the given text for every resource string the program reads.
        /// </summary>
        private sealed class DemoText : ResourceManager, IDisposable
        {
            /// <summary>
            /// The field is non-public and static, so it is found by reflection; assigning it makes
            /// AppResources hand out this object in place of its own manager.
            /// </summary>
            private static readonly FieldInfo Manager = typeof(ConnectionSettings).Assembly
                .GetType("App.Connections.AppResources")
                .GetField("resourceMan", BindingFlags.NonPublic | BindingFlags.Static);

            private readonly string text;

            public DemoText(params string[] lines)
            {
                // Each argument becomes one line, so each one is one row of the demo text.
                text = string.Join(Environment.NewLine, lines);
                // The swap starts in the constructor, so ConnectionSettings must be built and
                // LoadDemo called inside the using block that created this object.
                Manager.SetValue(null, this);
            }

            /// <summary>
            /// Every name in every culture gets the same text, so whatever string the program asks
            /// for, it reads these rows.
            /// </summary>
            public override string GetString(string name, CultureInfo culture) => text;

            /// <summary>
            /// Clearing the field ends the swap when the using block exits, so the next block can
            /// install its own text.
            /// </summary>
            public void Dispose() => Manager.SetValue(null, null);
        }

        [Fact]
        public void LoadDemoReadsTheShippedRowsIntoParallelLists()
        {
            ConnectionSettings settings = new ConnectionSettings();

            Assert.True(settings.LoadDemo());

            // The lists are parallel: entry i of Connections, IPAddresses, Username and Port all
            // describe the same row.
            Assert.Equal(new[] { "Studio A", "Studio B", "Control Room", "Edit Suite" }, settings.Connections);
            Assert.Equal(new[] { "127.0.0.11", "127.0.0.12", "127.0.0.13", "127.0.0.14" }, settings.IPAddresses);
            Assert.Equal(new[] { "operator", "operator", "viewer", "editor" }, settings.Username);
            Assert.Equal(new[] { "3389", "3389", "3390", "3389" }, settings.Port);
            // The remaining lists must also hold one entry per row, four here, or the parallel
            // indexes would not line up.
            Assert.All(new[] { settings.Password.Count, settings.DomainToken.Count, settings.ViewOnlyMode.Count, settings.ExtendDesktop.Count, settings.SharedMode.Count, settings.ConnectionTypes.Count }, count => Assert.Equal(4, count));
            // FindConnectionIndex gives the row's position in those lists; "Edit Suite" is the
            // fourth row, so its index is 3.
            Assert.Equal(3, settings.FindConnectionIndex("Edit Suite"));
        }

        [Fact]
        public void RowsOfFewerThanNineFieldsAndCommentLinesAreDropped()
        {
            // Of these four lines, the % line is a comment, "Kept" has nine fields, "Short" has
            // only eight and the empty line has none, so only "Kept" survives.
            using (new DemoText("% name,type,address", "Kept,rdp,10.0.0.1,u,p,3389,,no,no", "Short,rdp,10.0.0.2,u,p,3389,,no", ""))
            {
                ConnectionSettings settings = new ConnectionSettings();
                Assert.True(settings.LoadDemo());
                Assert.Equal(new[] { "Kept" }, settings.Connections);
                Assert.Equal(new[] { "10.0.0.1" }, settings.IPAddresses);
            }
            // With no row left, LoadDemo returns false, Demo stays false and the lists stay empty.
            using (new DemoText("Short,rdp,10.0.0.2"))
            {
                ConnectionSettings settings = new ConnectionSettings();
                Assert.False(settings.LoadDemo());
                Assert.False(settings.Demo);
                Assert.Empty(settings.Connections);
            }
        }
    }

    public class SessionTests
    {
        /// <summary>
        /// Names passed to the default process-ended callback; it is filled under a lock because
        /// the report comes from another thread.
        /// </summary>
        private readonly List<string> ended = new List<string>();

        /// <summary>
        /// The three other callbacks do nothing; a caller that passes processEnded replaces the
        /// recording into ended.
        /// </summary>
        private RemoteSessionManager NewManager(Callbacks.TextCallback processEnded = null)
        {
            return new RemoteSessionManager(processEnded ?? (name => { lock (ended) ended.Add(name); }), (name, index) => { }, () => { }, (name, all, restart, logOut) => { });
        }

        /// <summary>
        /// Polls up to 100 times at 100 ms, about ten seconds, and returns quietly on timeout, so
        /// every caller asserts the condition again.
        /// </summary>
        internal static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(100);
            }
        }

        [Fact]
        public async Task DemoConnectionStartsTheClientOnItsRdpFileAndClosingEndsIt()
        {
            RemoteSessionManager manager = NewManager();
            Assert.True(manager.LoadDemoMode());

            Assert.True(await manager.ConnectAsync("Studio B"));
            WaitFor(() => !manager.IsBusy());

            RdpConnection connection = manager.ActiveConnections.Single();
            Assert.True(connection.IsProcessAlive());
            // The client's argument is the quoted path of its .rdp file; trimming the quotes gives
            // a path File can read.
            string[] rdp = File.ReadAllLines(connection.rdpProcess.StartInfo.Arguments.Trim('"'));
            Assert.Contains("full address:s:127.0.0.12", rdp);
            Assert.Contains("server port:i:3389", rdp);
            Assert.Contains("username:s:operator", rdp);
            // While the client runs, the pair is {true, false}; after it closes it is {true,
            // true}, and for a name the manager does not know it is {false, false}.
            Assert.Equal(new[] { true, false }, manager.GetConnectionStatus("Studio B"));

            // A refresh keeps the connection's address.
            manager.RefreshConnection("Studio B");
            // The data names only the connection, and the next line checks that the address
            // written earlier is still in the file.
            manager.ApplyConnectionParams("Studio B", new ConnectionData { ConnectionName = "Studio B" });
            Assert.Contains("full address:s:127.0.0.12", File.ReadAllLines(connection.rdpProcess.StartInfo.Arguments.Trim('"')));

            Assert.True(connection.CloseProcess());
            Assert.True(connection.IsExited());
            Assert.Equal(new[] { true, true }, manager.GetConnectionStatus("Studio B"));
            Assert.Equal(new[] { false, false }, manager.GetConnectionStatus("Unknown"));
            WaitFor(() => ended.Contains("Studio B"));
            Assert.Contains("Studio B", ended);
            // A second close of a client that has already exited returns false.
            Assert.False(connection.CloseProcess());

            // UpdateActiveConnections drops the exited connection, leaving the list empty.
            manager.UpdateActiveConnections();
            Assert.Empty(manager.ActiveConnections);
        }

        [Fact]
        public async Task ClientEndedByItselfIsReportedToTheForm()
        {
            RemoteSessionManager manager = NewManager();
            manager.LoadDemoMode();
            Assert.True(await manager.ConnectAsync("Control Room"));
            WaitFor(() => !manager.IsBusy());

            // Killing the process skips CloseProcess, so the end report must come from the manager
            // noticing the exit itself.
            manager.ActiveConnections.Single().rdpProcess.Kill();

            WaitFor(() => ended.Contains("Control Room"));
            Assert.Contains("Control Room", ended);
        }

        [Fact]
        public async Task EndIsReportedOutsideTheLockThatWaitForExitTakes()
        {
            // Like the form's Invoke, the report waits for another thread, and that thread takes the
            // lock that WaitForExit and HasExited take while the form closes the client.
            RdpConnection connection = null;
            bool reported = false;
            // The callback waits up to five seconds for another thread to take the process lock;
            // reported stays false if the callback was called while that lock was held.
            RemoteSessionManager manager = NewManager(name => reported = Task.Run(() => { lock (connection.rdpProcess) { } }).Wait(5000));
            manager.LoadDemoMode();
            Assert.True(await manager.ConnectAsync("Edit Suite"));
            WaitFor(() => !manager.IsBusy());
            connection = manager.ActiveConnections.Single();

            Assert.True(connection.CloseProcess());

            WaitFor(() => reported);
            Assert.True(reported);
        }

        [Fact]
        public void MissedHeartbeatsTripAtMaxMissedHeartbeats()
        {
            RemoteSessionManager manager = NewManager();
            // This connection has no process; only its missed-heartbeat counter is used.
            RdpConnection connection = new RdpConnection(null, null);
            // Each pass adds one miss below the limit: with a limit of 3, misses 1 and 2 stay
            // under it and the third trips both checks.
            for (int miss = 1; miss < manager.MaxMissedHeartbeats; miss++)
            {
                connection.IncrementMissedHeartbeats();
                manager.IncrementMissedHeartbeats();
                Assert.False(manager.HeartbeatExceeded(connection));
                Assert.False(manager.HasExceededHeartbeats());
            }

            connection.IncrementMissedHeartbeats();
            manager.IncrementMissedHeartbeats();
            Assert.True(manager.HeartbeatExceeded(connection));
            Assert.True(manager.HasExceededHeartbeats());

            // Resetting brings both counters back below the limit.
            connection.ResetMissedHeartbeats();
            manager.ResetMissedHeartbeats();
            Assert.False(manager.HeartbeatExceeded(connection));
            Assert.False(manager.HasExceededHeartbeats());
        }

        [Fact]
        public async Task ModeChecksFollowDemoModeAndTheServerSignIn()
        {
            RemoteSessionManager manager = NewManager();
            Assert.False(manager.IsDemoMode());
            Assert.False(manager.IsBoxillaMode());
            // A new manager is in neither mode and is not idle.
            Assert.False(manager.IsIdle());

            manager.LoadDemoMode();
            Assert.True(manager.IsDemoMode());
            Assert.False(manager.IsBoxillaMode());

            // A failed server sign-in leaves neither mode on.
            manager.LeaveDemoMode();
            // A failed sign-in returns false and must not leave the manager busy.
            Assert.False(await manager.LoginAsync("user", "password"));
            Assert.False(manager.IsDemoMode());
            Assert.False(manager.IsBoxillaMode());
            Assert.False(manager.IsBusy());
        }
    }

    public class ServerSessionTests
    {
        [Fact]
        public void ServerCertificateIsAcceptedOnlyWithoutPolicyErrors()
        {
            SessionManager session = new SessionManager(() => { }, null, Guid.NewGuid(), null);

            // The arguments follow RemoteCertificateValidationCallback: sender, certificate, chain
            // and errors; only SslPolicyErrors.None is accepted.
            Assert.True((bool)FormTests.Call(session, "ServerCertificateValidationCallback", null, null, null, SslPolicyErrors.None));
            Assert.False((bool)FormTests.Call(session, "ServerCertificateValidationCallback", null, null, null, SslPolicyErrors.RemoteCertificateChainErrors));
        }

        [Fact]
        public void ConnectivityTimerStartedTwiceReportsOncePerTick()
        {
            int ticks = 0;
            SessionManager session = new SessionManager(() => Interlocked.Increment(ref ticks), null, Guid.NewGuid(), null);
            // Starting twice must leave only one running timer, or each tick would be counted
            // twice.
            FormTests.Call(session, "Start_Boxilla_Connectivity_Check_Timer");
            FormTests.Call(session, "Start_Boxilla_Connectivity_Check_Timer");
            System.Timers.Timer timer = (System.Timers.Timer)session.GetType().GetProperty("BoxillaConnectivityCheckTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(session);

            // Shortening the interval brings the first tick within the polling window.
            timer.Interval = 200;
            // Polls for up to five seconds, in 10 ms steps, until the first tick arrives.
            for (int i = 0; i < 500 && ticks == 0; i++)
            {
                Thread.Sleep(10);
            }
            session.StopConnectivityTimer();
            // Waiting one more interval after the stop lets any second timer tick, which would
            // make ticks larger than 1.
            Thread.Sleep(200);

            Assert.Equal(1, ticks);
        }

        [Fact]
        public void ConnectionsAreReadFromTheMatchedSectionWhereverItStands()
        {
            // An empty data.connections array comes first as a decoy; the matched section comes
            // after it and holds the real names.
            string json = new JObject
            {
                ["data"] = new JObject { ["connections"] = new JArray() },
                [StringTable.GetText265()] = new JObject { [StringTable.GetText266()] = new JArray("Studio A", "Studio B") },
                ["status"] = "ok"
            }.ToString();

            ApiResponse response = new ConfigManager().Deserialize(json);

            // The names must come from the matched section, not from the empty array that comes
            // first.
            Assert.Equal(new[] { "Studio A", "Studio B" }, response.Data.Connections);
        }
    }
}
