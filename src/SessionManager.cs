using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Timers;
using System.Web;
using System.Windows.Forms;
using Localization;
using Org.BouncyCastle.Crypto.Tls;
using CertificateRequest = Org.BouncyCastle.Crypto.Tls.CertificateRequest;
using Org.BouncyCastle.Security;
using Timer = System.Timers.Timer;

namespace App.Connections
{
	/// <summary>
	/// The login and logout methods set Active, LogInSuccessful or LogOutSuccessful,
	/// VerifiedCredentials and RemoteAccess together in every branch, so after one of them
	/// completes these flags describe a single outcome. The one exception is the logout exception
	/// path, which changes only LogOutSuccessful. Connection, status and connectivity calls change
	/// only Active among these flags.
	/// </summary>
	public class SessionManager
	{
		#region CLASS FIELDS

		//
		// API STRINGS
		//

		private static readonly string LoginUriEndPoint = StringTable.GetText163();
		/// <summary>
		/// Endpoint texts from the string table are combined with BoxillaUri through the Uri(Uri,
		/// string) constructor in SetUpBoxillaUris. The V2 variants are used by the methods that
		/// send command-line parameters in place of user credentials.
		/// </summary>
		private static readonly string LoginUriV2EndPoint = StringTable.GetText164();

		private static readonly string LogoutUriEndPoint = StringTable.GetText165();
		private static readonly string LogoutUriV2EndPoint = StringTable.GetText166();

		private static readonly string ConnectionFactsUriEndPoint = StringTable.GetText167();

		private static readonly string LaunchConnectionUriEndPoint = StringTable.GetText168();
		private static readonly string LaunchConnectionUriV2EndPoint = StringTable.GetText169();

		private static readonly string TerminateConnectionUriEndPoint = StringTable.GetText170();
		private static readonly string TerminateConnectionUriV2EndPoint = StringTable.GetText171();

		private static readonly string HeartbeatUriEndPoint = StringTable.GetText172();
		private static readonly string HeartbeatUriV2EndPoint = StringTable.GetText173();

		private static readonly string ConnectivityCheckUriEndPoint = StringTable.GetText174();

		private static readonly string StatusConnectionUriEndPoint = StringTable.GetText175();

		//
		// CLIENT CONNECTIVITY STATUS
		//

		private static int Completed_API_Launch = 0;
		/// <summary>
		/// These counters are static and shared by every instance. ProcessHttpResponseMessage
		/// increments the Completed and Failure counters per stage from the HTTP status. The
		/// calling methods separately increment Success counters whenever a body deserializes, and
		/// Failure counters for refused or mismatched replies. Nothing in this class resets them,
		/// so they accumulate for the life of the process.
		/// </summary>
		private static int Success_API_Launch = 0;
		private static int Failure_API_Launch = 0;

		private static int Completed_API_Terminate = 0;
		private static int Success_API_Terminate = 0;
		private static int Failure_API_Terminate = 0;

		private static int Completed_Heartbeat = 0;
		private static int Success_Heartbeat = 0;
		private static int Failure_Heartbeat = 0;

		private static int Completed_Port_Connectivity = 0;
		private static int Success_Port_Connectivity = 0;
		private static int Failure_Port_Connectivity = 0;

		/// <summary>
		/// Hash of the ServicePoint found by LogHttpClient at configure time. LogServicePoint
		/// compares each request's ServicePoint hash against it to log whether requests still use
		/// that same object.
		/// </summary>
		private static int ServicePointHashCode = 0;

		//
		// SECURE SOCKETS LAYER FACTS
		//

		private static X509Certificate2 AuthenticationCertificate = new X509Certificate2();

		/// <summary>
		/// BouncyCastle TLS client used only by the handshake in Connect_and_SignIn. It presents no
		/// client credentials, offers exactly one cipher suite, and echoes every raised alert to
		/// the console after the base class has handled it.
		/// </summary>
		private class TlsLoggingClient : DefaultTlsClient
		{
			/// <summary>
			/// Returning NoClientAuthentication means any certificate request from the server
			/// during this handshake is answered with no credentials.
			/// </summary>
			public
				override TlsAuthentication GetAuthentication()
			{
				return new NoClientAuthentication();
			}

			/// <summary>
			/// The array is the complete list offered to the server. A server that does not support
			/// ECDHE-RSA with AES-256-GCM and SHA-384 cannot complete this handshake; to allow
			/// other suites, add them to this array.
			/// </summary>
			public
				override int[] GetCipherSuites()
			{
				return new []
				{
					CipherSuite.TLS_ECDHE_RSA_WITH_AES_256_GCM_SHA384
				};
			}

			/// <summary>
			/// The base call runs first, so BouncyCastle's own alert handling is unchanged. The
			/// extra output goes to Console rather than Logger.AppLogger, so it does not appear in
			/// the application log. cause may be null, in which case the null-conditional adds
			/// nothing after the label.
			/// </summary>
			public
				override void NotifyAlertRaised(byte alertLevel, byte alertDescription, string message,
					Exception cause)
			{
				base.NotifyAlertRaised(alertLevel, alertDescription, message, cause);

				Console.WriteLine(StringTable.GetString787() + alertLevel.ToString());
				Console.WriteLine(StringTable.GetString788() + alertDescription.ToString());
				Console.WriteLine(StringTable.GetText244() + message);
				Console.WriteLine(StringTable.GetString789() + cause?.ToString());
			}
		}

		/// <summary>
		/// Credential provider for TlsLoggingClient. GetClientCredentials returns null for any
		/// certificate request, so the BouncyCastle handshake sends no client certificate.
		/// </summary>
		private
			class NoClientAuthentication : TlsAuthentication
		{
			public
				TlsCredentials GetClientCredentials(CertificateRequest certificateRequest)
			{
				return null;
			}

			public
				void NotifyServerCertificate(Certificate serverCertificate)
			{
			}
		}

		//
		// STATICALLY INSTANTIATED PROPERTIES
		//

		public bool Active { get; set; }
		/// <summary>
		/// Configured is the value ConfigureAsync returns. It is true after a service-host match, a
		/// skipped check or a passing check, and false after a failed check or an exception.
		/// ResetSession clears it.
		/// </summary>
		public bool Configured { get; set; }
		public bool ConnectionLive { get; private set; }
		public bool RemoteAccess { get; private set; }
		public bool VerifiedCredentials { get; set; }
		public bool LogInSuccessful { get; private set; }
		public bool LogOutSuccessful { get; private set; }

		/// <summary>
		/// Owner callbacks. The connectivity handler is invoked on every tick of the repeating
		/// timer without a null check, so the constructor's first argument must not be null. The
		/// session-expired handler is null-checked and receives a connection name or table text
		/// plus three booleans.
		/// </summary>
		private Callbacks.ActionCallback BoxillaConnectivityCheckTimedOutHandler;
		private Callbacks.TextFlagsCallback BoxillaSessionExpiredHandler;

		/// <summary>
		/// Connection names copied from a successful login reply. Entries are appended without a
		/// duplicate check, and only ConfigureAsync and ResetSession empty the list.
		/// </summary>
		public List<string> Connections { get; private set; }

		private string ConnectionToken { get; set; }
		private string Message { get; set; }
		/// <summary>
		/// Holds the normalized server text with the table suffix appended, as built by
		/// EstablishBoxillaURI. It is assigned before the text is parsed, so an unparsable address
		/// still updates it while BoxillaUri keeps its earlier value.
		/// </summary>
		public string IPAddress { get; private set; }

		/// <summary>
		/// Static base address shared by all instances. SetUpBoxillaUris, the HttpClient's
		/// BaseAddress and LogHttpClient all read it, so it must be set before any of them run.
		/// </summary>
		public static Uri BoxillaUri { get; private set; }

		/// <summary>
		/// Refreshed from Data.LicenseCount by any OK reply that carries Data: login, logout,
		/// launch, terminate, the connectivity check, and heartbeats whose reply matches.
		/// ConfigureAsync and ResetSession reset it to 0.
		/// </summary>
		public int LicenseCount { get; private set; }

		/// <summary>
		/// Token taken from a successful login's Data. BuildRequest sends it with every request
		/// except those to the specially handled endpoints. Because it is static, a login on one
		/// instance changes the token used by all; before any login, the header carries only its
		/// prefix, since concatenating null adds nothing.
		/// </summary>
		private static string JWT { get; set; }
		/// <summary>
		/// Status code of the most recent non-null response, written by
		/// CheckForZombifyingHTTPProblem. Callers substitute it when a deserialized reply has Code
		/// 0. Concurrent calls share it, so it reflects whichever response was processed last.
		/// </summary>
		private static HttpStatusCode ResponseCode { get; set; }

		/// <summary>
		/// Absolute endpoint URIs, rebuilt by SetUpBoxillaUris on every ConfigureAsync that is not
		/// a service-host match. They stay null until the first such configure.
		/// </summary>
		private static Uri LoginUri { get; set; }
		private static Uri LoginUriV2 { get; set; }

		private static Uri LogoutUri { get; set; }
		private static Uri LogoutUriV2 { get; set; }

		private static Uri ConnectionFactsUri { get; set; }

		private static Uri LaunchConnectionUri { get; set; }
		private static Uri LaunchConnectionUriV2 { get; set; }

		private static Uri TerminateConnectionUri { get; set; }
		private static Uri TerminateConnectionUriV2 { get; set; }

		private static Uri StatusConnectionUriV2 { get; set; }

		private static Uri HeartbeatUri { get; set; }
		private static Uri HeartbeatUriV2 { get; set; }

		private static Uri ConnectivityCheckUri { get; set; }

		/// <summary>
		/// Both timers are created by the constructor and recreated on demand by the Start methods,
		/// because the Stop methods dispose them and set the properties to null.
		/// </summary>
		private Timer InactivityTimer { get; set; }
		private Timer BoxillaConnectivityCheckTimer { get; set; }

		//
		// HTTP OBJECTS
		//

		private static HttpClient client;

		/// <summary>
		/// Static, so each constructor call replaces the instance shared by every SessionManager.
		/// All request bodies come from its Serialize and all replies are parsed by its
		/// Deserialize; every caller treats a null result from Deserialize as no usable reply.
		/// </summary>
		private static ConfigManager configManager;

		/// <summary>
		/// Instance GUID used by the connectivity check that ConfigureAsync runs; the other server
		/// calls take the instance ID as a parameter instead.
		/// </summary>
		private Guid instanceId;

		/// <summary>
		/// Number of launches the server accepted. It is incremented on each OK launch and
		/// decremented after each terminate call that gets a reply or none. Both timers restart
		/// only when it drops to zero or below while Active is true.
		/// </summary>
		private int activeLaunches;

		#endregion CLASS FIELDS

		#region CONSTRUCTOR METHODS

		/// <summary>
		/// Stores the callbacks, instance ID and client certificate, and creates both timers
		/// without starting them; nothing is sent to the server until ConfigureAsync runs.
		/// AuthenticationCertificate and configManager are static, so constructing a second
		/// instance also changes them for the first.
		/// </summary>
		public SessionManager(
			Callbacks.ActionCallback connectivityCheckTimedOutHandler,
			Callbacks.TextFlagsCallback sessionExpiredHandler,
			Guid instanceID,
			X509Certificate2 AuthenticationCert
		)
		{
			Connections = new List<string>();

			configManager = new ConfigManager();

			LicenseCount = 0;

			BoxillaConnectivityCheckTimedOutHandler = connectivityCheckTimedOutHandler;
			BoxillaSessionExpiredHandler = sessionExpiredHandler;
			instanceId = instanceID;
			AuthenticationCertificate = AuthenticationCert;

			SetUpInactivityTimer();
			SetUpBoxillaConnectivityCheckTimer();
		}

		#endregion CONSTRUCTOR METHODS

		#region INACTIVITY TIMER METHODS

		/// <summary>
		/// Set up the Inactivity timer.
		/// </summary>
		private
			void SetUpInactivityTimer()
		{
			// Creates an unconfigured timer. Start_Inactivity_Timer applies the interval, handler
			// and AutoReset each time it runs, so a recreated timer needs no other setup.
			InactivityTimer = new Timer();
		}

		/// <summary>
		/// Start the Inactivity timer.
		/// </summary>
		private
			void Start_Inactivity_Timer()
		{
			try
			{
				// The timer is null after StopInactivityTimer has disposed it, so it is rebuilt
				// here before being configured.
				if (InactivityTimer == null)
				{
					SetUpInactivityTimer();
				}

				InactivityTimer.Enabled = true;
				InactivityTimer.Interval = 360000; // Six Minutes.
				// Removing the handler before adding it keeps exactly one subscription when Start
				// is called repeatedly on the same timer. Without the removal, each call would add
				// another handler, and one elapse would report the session expiry several times.
				InactivityTimer.Elapsed -= Inactivity_Timer_Elapsed;
				InactivityTimer.Elapsed += Inactivity_Timer_Elapsed;
				// AutoReset false makes this a one-shot timer: it fires once, six minutes after
				// the last start or reset. Reset_Inactivity_Timer restarts that countdown after
				// activity.
				InactivityTimer.AutoReset = false;

				InactivityTimer.Start();

				Logger.AppLogger.Info(StringTable.GetText066());
			}
			catch (Exception e)
			{
				Logger.AppLogger.Error(StringTable.GetText067() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}
		}

		/// <summary>
		/// Initiate a graceful shutdown after receiving notification of an Inactivity timer Time Out.
		/// </summary>
		/// <param name="o"></param>
		/// <param name="e"></param>
		private
			void Inactivity_Timer_Elapsed(object o, ElapsedEventArgs e)
		{
			// Runs on a thread-pool thread, because no SynchronizingObject is set. The timer is
			// disposed first, so a later Start_Inactivity_Timer builds a fresh one. The notice
			// auto-closes after 10000 ms, and the session-expired handler then receives all three
			// flags true.
			Logger.AppLogger.Warn(StringTable.GetText068());

			StopInactivityTimer();

			AutoClosingMessageBox.Show(
				StringTable.GetText069(),
				StringTable.GetText070(),
				10000,
				MessageBoxButtons.OK,
				DialogResult.None
			);

			BoxillaSessionExpiredHandler?.Invoke(StringTable.GetText005(), true, true, true);
		}

		/// <summary>
		/// Restart the Inactivity timer.
		/// Executed when there is Transactional Activity to Boxilla.
		/// </summary>
		private
			void Reset_Inactivity_Timer()
		{
			try
			{
				// Only a live timer is restarted. After StopInactivityTimer, for example once a
				// launch has succeeded, this does nothing, so activity during a launched
				// connection does not revive the countdown.
				if (InactivityTimer != null)
				{
					// Stop followed by Start restarts the countdown from the full six-minute
					// interval rather than continuing the old one.
					InactivityTimer.Stop();
					InactivityTimer.Start();

					Logger.AppLogger.Info(StringTable.GetText071());
				}
			}
			catch (Exception e)
			{
				Logger.AppLogger.Error(StringTable.GetText072() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}
		}

		/// <summary>
		/// Stop the Inactivity timer.
		/// </summary>
		public
			void StopInactivityTimer()
		{
			try
			{
				// The null check makes repeated stops harmless. Disposing and nulling the timer
				// forces the next Start to build a new one.
				if (InactivityTimer != null)
				{
					InactivityTimer.Stop();
					InactivityTimer.Dispose();
					InactivityTimer = null;

					Logger.AppLogger.Info(StringTable.GetText073());
				}
			}
			catch (Exception e)
			{
				Logger.AppLogger.Error(StringTable.GetText074() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}
		}

		#endregion INACTIVITY TIMER METHODS

		#region BOXILLA CONNECTIVITY CHECK METHODS

		/// <summary>
		/// Set up the Connectivity Check timer.
		/// </summary>
		private
			void SetUpBoxillaConnectivityCheckTimer()
		{
			// Creates an unconfigured timer. Start_Boxilla_Connectivity_Check_Timer applies the
			// interval, handler and AutoReset every time it runs.
			BoxillaConnectivityCheckTimer = new Timer();
		}

		/// <summary>
		/// Start the Connectivity Check timer.
		/// </summary>
		private
			void Start_Boxilla_Connectivity_Check_Timer()
		{
			try
			{
				if (BoxillaConnectivityCheckTimer == null)
				{
					SetUpBoxillaConnectivityCheckTimer();
				}

				BoxillaConnectivityCheckTimer.Enabled = true;
				BoxillaConnectivityCheckTimer.Interval = 120000; // Two Minutes.
				// As with the inactivity timer, removing the handler before adding it keeps one
				// subscription across repeated starts. AutoReset true below makes this timer fire
				// every two minutes until it is stopped.
				BoxillaConnectivityCheckTimer.Elapsed -= Connectivity_Check_Timer_Elapsed;
				BoxillaConnectivityCheckTimer.Elapsed += Connectivity_Check_Timer_Elapsed;
				BoxillaConnectivityCheckTimer.AutoReset = true;

				BoxillaConnectivityCheckTimer.Start();

				Logger.AppLogger.Info(StringTable.GetText111());
			}
			catch (Exception e)
			{
				Logger.AppLogger.Error(StringTable.GetText112() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}
		}

		/// <summary>
		/// Restart the Connectivity Check timer, or start it when it does not exist.
		/// </summary>
		private
			void Reset_Boxilla_Connectivity_Check_Timer()
		{
			try
			{
				// Unlike Reset_Inactivity_Timer, a missing timer is started here, so a forced
				// connectivity check leaves the two-minute timer running even after a Pause or a
				// launch stopped it.
				if (BoxillaConnectivityCheckTimer != null)
				{
					BoxillaConnectivityCheckTimer.Stop();
					BoxillaConnectivityCheckTimer.Start();
				}
				else
				{
					Start_Boxilla_Connectivity_Check_Timer();
				}

				Logger.AppLogger.LogDebug(StringTable.GetText113());
			}
			catch (Exception e)
			{
				Logger.AppLogger.Error(StringTable.GetText114() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}
		}

		/// <summary>
		/// Callback handler for connectivity timer elapse event.
		/// </summary>
		/// <param name="o"></param>
		/// <param name="e"></param>
		private
			void Connectivity_Check_Timer_Elapsed(object o, ElapsedEventArgs e)
		{
			// Invoked on a thread-pool thread every two minutes. The handler is not null-checked,
			// so the callback given to the constructor must not be null.
			BoxillaConnectivityCheckTimedOutHandler();
		}

		/// <summary>
		/// Stop the connectivity timer.
		/// </summary>
		public
			void StopConnectivityTimer()
		{
			try
			{
				// Like StopInactivityTimer, this disposes the timer and sets it to null, so the
				// Start or Reset methods must recreate it.
				if (BoxillaConnectivityCheckTimer != null)
				{
					BoxillaConnectivityCheckTimer.Stop();
					BoxillaConnectivityCheckTimer.Dispose();
					BoxillaConnectivityCheckTimer = null;

					Logger.AppLogger.Info(StringTable.GetText115());
				}
			}
			catch (Exception e)
			{
				Logger.AppLogger.Error(StringTable.GetText116() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}
		}

		#endregion BOXILLA CONNECTIVITY CHECK METHODS

		#region SIGN IN METHODS

		/// <summary>
		/// Configure the client for the passed server and check connectivity to it.
		/// </summary>
		/// <param name="server_name"></param>
		/// <param name="attempts"></param>
		/// <param name="forceRefresh"></param>
		/// <param name="skipCheck"></param>
		public async Task<bool> ConfigureAsync(
			string server_name,
			int attempts,
			bool forceRefresh,
			bool skipCheck = false
		)
		{
			try
			{
				// Connections and LicenseCount are cleared first, so a reconfigure never keeps the
				// previous server's list, even when the later steps fail.
				Connections.Clear();

				LicenseCount = 0;

				// A server name containing the service-host text skips all network setup: no
				// client, URIs or timers are created, and Configured becomes true at once. Later
				// requests then use whatever client an earlier configure built, possibly none.
				if (MatchesServiceHost(server_name))
				{
					Configured = true;
				}
				else
				{
					// Ensure strong security protocols before establishing HTTP client.
					EnforceStrongSecurity();

					// Establish IPAddress and BoxillaUri;
					EstablishBoxillaURI(server_name);

					// Called without await. As an async void method, it returns at its first
					// await, after the HttpClient has already been assigned. The following steps
					// and the connectivity check therefore run while its GET is still in flight,
					// and its failures never reach this try block.
					Connect_and_SignIn();

					// Establish Boxilla Uris.
					SetUpBoxillaUris();

					// Logged after the URIs are built. This also stores ServicePointHashCode,
					// which later per-request logging compares against.
					LogHttpClient();

					// skipCheck marks the client configured without contacting the server and
					// without starting either timer.
					if (skipCheck)
					{
						Configured = true;
					}
					else
					{
						// forceRefresh is passed as restartTimer, so a forced refresh resets or
						// starts the connectivity timer before the check is sent.
						bool check_was_successful = await ConnectivityCheckAsync(instanceId, attempts, forceRefresh);

						if (check_was_successful)
						{
							Logger.AppLogger.Info(StringTable.GetString790() + BoxillaUri.ToString());

							Configured = true;

							// On success, the repeating connectivity timer always starts. The
							// inactivity timer starts only if an earlier login on this instance
							// succeeded, because configuring does not clear LogInSuccessful.
							Start_Boxilla_Connectivity_Check_Timer();

							if (LogInSuccessful)
							{
								Start_Inactivity_Timer();
							}
						}
						else
						{
							Logger.AppLogger.LogDebug(StringTable.GetString791());

							Configured = false;
						}
					}
				}
			}
			catch (Exception e)
			{
				// Any exception that escapes the steps above leaves Configured false and shows an
				// auto-closing notice, naming the server, for 5000 ms.
				Configured = false;

				Logger.AppLogger.Error(StringTable.GetString792() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);

				AutoClosingMessageBox.Show(
					StringTable.GetString793() + server_name + StringTable.GetString794(),
					StringTable.GetString795(),
					5000,
					MessageBoxButtons.OK,
					DialogResult.None
				);
			}

			return Configured;
		}

		/// <summary>
		/// Determine if the server name passed to the application refers to the service host.
		/// </summary>
		/// <param name="server_name"></param>
		/// <returns></returns>
		public
			bool MatchesServiceHost(string server_name)
		{
			bool validated = false;

			try
			{
				// Lower-casing makes the match case-insensitive on the name side only. A null name
				// throws inside the try, and the method reports no match.
				if (server_name.ToLower().Contains(StringTable.GetText075()))
				{
					validated = true;
				}
			}
			catch (Exception e)
			{
				Logger.AppLogger.Error(StringTable.GetText076() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}

			return validated;
		}

		/// <summary>
		/// Store the ip address (server name) as an instance of Uri. Necessary for HTTP calls.
		/// </summary>
		/// <param name="server_name"></param>
		private
			void EstablishBoxillaURI(string server_name)
		{
			try
			{
				// The scheme is normalized first and the table suffix appended after, so the text
				// stored in IPAddress is exactly what is parsed as the base Uri.
				server_name = NormalizeServerAddress(server_name);

				server_name += StringTable.GetText077();

				IPAddress = server_name;

				// A string that is not a valid absolute URI throws here. The catch logs it, and
				// BoxillaUri keeps its previous value, which is null on first use.
				BoxillaUri = new Uri(IPAddress);

				Logger.AppLogger.LogDebug(StringTable.GetText078() + BoxillaUri?.ToString());
			}
			catch (Exception e)
			{
				Logger.AppLogger.Error(StringTable.GetText079() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}
		}

		/// <summary>
		/// Validate URI Scheme of passed IPAddress.
		/// </summary>
		/// <param name="server_name"></param>
		/// <returns></returns>
		public
			string NormalizeServerAddress(string server_name)
		{
			string ipaddress = StringTable.GetText005();

			try
			{
				// If the lower-cased name already contains the table text, it is kept unchanged;
				// otherwise the table prefix is prepended. A null name throws in ToLower, and the
				// catch returns it unchanged, so the initial default is never what comes back.
				if (server_name.ToLower().Contains(StringTable.GetText080()))
				{
					ipaddress = server_name;
				}
				else
				{
					ipaddress = StringTable.GetText081() + server_name;
				}
			}
			catch (Exception e)
			{
				Logger.AppLogger.Error(StringTable.GetText082() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);

				ipaddress = server_name;
			}

			return ipaddress;
		}

		/// <summary>
		/// Setup all Boxilla Uris (Web API endpoints).
		/// </summary>
		private
			void SetUpBoxillaUris()
		{
			try
			{
				// Each endpoint is combined with BoxillaUri. If BoxillaUri is null, the first Uri
				// constructor throws, the catch logs it, and every endpoint URI keeps its earlier
				// value.
				LoginUri = new Uri(BoxillaUri, LoginUriEndPoint);

				LoginUriV2 = new Uri(BoxillaUri, LoginUriV2EndPoint);

				LogoutUri = new Uri(BoxillaUri, LogoutUriEndPoint);

				LogoutUriV2 = new Uri(BoxillaUri, LogoutUriV2EndPoint);

				ConnectionFactsUri = new Uri(BoxillaUri, ConnectionFactsUriEndPoint);

				LaunchConnectionUri = new Uri(BoxillaUri, LaunchConnectionUriEndPoint);

				LaunchConnectionUriV2 = new Uri(BoxillaUri, LaunchConnectionUriV2EndPoint);

				TerminateConnectionUri = new Uri(BoxillaUri, TerminateConnectionUriEndPoint);

				TerminateConnectionUriV2 = new Uri(BoxillaUri, TerminateConnectionUriV2EndPoint);

				StatusConnectionUriV2 = new Uri(BoxillaUri, StatusConnectionUriEndPoint);

				HeartbeatUri = new Uri(BoxillaUri, HeartbeatUriEndPoint);

				HeartbeatUriV2 = new Uri(BoxillaUri, HeartbeatUriV2EndPoint);

				ConnectivityCheckUri = new Uri(BoxillaUri, ConnectivityCheckUriEndPoint);

				Logger.AppLogger.LogDebug(StringTable.GetText083());
			}
			catch (Exception e)
			{
				Logger.AppLogger.Error(StringTable.GetText084() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}
		}

		/// <summary>
		/// Server-side certificate validation method. Used during TLS protocol handshake.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="certificate"></param>
		/// <param name="chain"></param>
		/// <param name="policyErrors"></param>
		/// <returns></returns>
		private
			bool ServerCertificateValidationCallback(
				object sender,
				System.Security.Cryptography.X509Certificates.X509Certificate certificate,
				System.Security.Cryptography.X509Certificates.X509Chain chain,
				System.Net.Security.SslPolicyErrors policyErrors
			)
		{
			// Accepts a certificate only when the platform reported no policy errors. Any reported
			// error is written to the console and rejects the connection. The same method is
			// installed process-wide and on the request handler.
			if (policyErrors == System.Net.Security.SslPolicyErrors.None)
			{
				return true;
			}

			Console.WriteLine(StringTable.GetText085(), policyErrors);
			return false;
		}

		/// <summary>
		/// Establish strong security protocol.
		/// </summary>
		private
			void EnforceStrongSecurity()
		{
			try
			{
				// Used to enforce TLS v1.2.
				ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;

				// Assigning the global callback affects every ServicePointManager-based connection
				// in the process, not only this client's.
				ServicePointManager.ServerCertificateValidationCallback = ServerCertificateValidationCallback;

				Logger.AppLogger.LogDebug(StringTable.GetText086());

				// typeof(int).Assembly is the core runtime library, so its file's ProductVersion
				// records the installed framework build in the log.
				var assemblyLocation = typeof(int).Assembly.Location;

				var fileVersion = FileVersionInfo.GetVersionInfo(assemblyLocation);

				Logger.AppLogger.LogDebug(StringTable.GetText087() + fileVersion.ProductVersion);

				bool tls_12_enum_exists = false;

				// Scans the enum's defined members for the underlying value 0x0C00 and stops at
				// the first match. The result only decides which message is logged, and whether
				// the flag is added again in the block below.
				foreach (SecurityProtocolType protocol in Enum.GetValues(typeof(SecurityProtocolType)))
				{
					if (protocol.GetHashCode() == 0x0C00)
					{
						tls_12_enum_exists = true;

						break;
					}
				}

				if (!ServicePointManager.SecurityProtocol.HasFlag(SecurityProtocolType.Tls12))
				{
					if (tls_12_enum_exists)
					{
						Logger.AppLogger.LogDebug(StringTable.GetText088());

						ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
					}
					else
					{
						Logger.AppLogger.LogDebug(StringTable.GetText089());
					}
				}

				// The next three blocks remove Ssl3, Tls and Tls11 from the process-wide set. For
				// example, an initial value of Ssl3|Tls becomes Ssl3|Tls|Tls12 after the OR above,
				// and ends here as Tls12 alone. Any other flags already present are kept.
				if (ServicePointManager.SecurityProtocol.HasFlag(SecurityProtocolType.Ssl3))
				{
					Logger.AppLogger.LogDebug(StringTable.GetText090());

					ServicePointManager.SecurityProtocol &= ~SecurityProtocolType.Ssl3;
				}

				if (ServicePointManager.SecurityProtocol.HasFlag(SecurityProtocolType.Tls))
				{
					Logger.AppLogger.LogDebug(StringTable.GetText091());

					ServicePointManager.SecurityProtocol &= ~SecurityProtocolType.Tls;
				}

				if (ServicePointManager.SecurityProtocol.HasFlag(SecurityProtocolType.Tls11))
				{
					Logger.AppLogger.LogDebug(StringTable.GetText091());

					ServicePointManager.SecurityProtocol &= ~SecurityProtocolType.Tls11;
				}

				Logger.AppLogger.LogDebug(StringTable.GetText092() + ServicePointManager.SecurityProtocol.ToString());
			}
			catch (Exception e)
			{
				Logger.AppLogger.Error(StringTable.GetText093() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}
		}

		/// <summary>
		/// Generates a useful log of service point details for support purposes.
		/// </summary>
		private
			void LogHttpClient()
		{
			try
			{
				Logger.AppLogger.LogDebug(StringTable.GetText094());

				// FindServicePoint returns the process's ServicePoint for the base URI. Its hash
				// is kept in the static field, so LogServicePoint can tell whether later requests
				// reuse the same object.
				ServicePoint sp = ServicePointManager.FindServicePoint(BoxillaUri);

				ServicePointHashCode = sp.GetHashCode();

				Logger.AppLogger.LogDebug(StringTable.GetText095() + ServicePointHashCode.ToString());

				Logger.AppLogger.LogDebug(StringTable.GetText096() + sp.Address.ToString());
				Logger.AppLogger.LogDebug(StringTable.GetText097() + sp.IdleSince.ToString());
				Logger.AppLogger.LogDebug(StringTable.GetText098() + sp.MaxIdleTime.ToString());
				Logger.AppLogger.LogDebug(StringTable.GetText099() + sp.ConnectionName);
				Logger.AppLogger.LogDebug(StringTable.GetText100() + sp.ConnectionLimit.ToString());
				Logger.AppLogger.LogDebug(StringTable.GetText101() + sp.CurrentConnections.ToString());

				// Certificate and ClientCertificate stay null until a TLS connection through this
				// ServicePoint has completed. The null checks keep the log readable in that state.
				if (sp.Certificate == null)
				{
					Logger.AppLogger.LogDebug(StringTable.GetText102());
				}
				else
				{
					Logger.AppLogger.LogDebug(StringTable.GetText103() + sp.Certificate.ToString());
				}

				if (sp.ClientCertificate == null)
				{
					Logger.AppLogger.LogDebug(StringTable.GetText104());
				}
				else
				{
					Logger.AppLogger.LogDebug(StringTable.GetText105() + sp.ClientCertificate.ToString());
				}

				Logger.AppLogger.LogDebug(StringTable.GetText106() + sp.ProtocolVersion.ToString());
				Logger.AppLogger.LogDebug(StringTable.GetText107() + sp.SupportsPipelining.ToString());
				Logger.AppLogger.LogDebug(StringTable.GetText108() + sp.UseNagleAlgorithm.ToString());
				Logger.AppLogger.LogDebug(StringTable.GetText109() + sp.Expect100Continue.ToString());
			}
			catch (Exception e)
			{
				Logger.AppLogger.Error(StringTable.GetText110() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}
		}

		/// <summary>
		/// Create the HTTP client using the client certificate and open a TLS channel to the Boxilla Server.
		/// </summary>
		private
			async void Connect_and_SignIn()
		{
			try
			{
				// The handler presents AuthenticationCertificate, requires mutual authentication,
				// and validates the server with the same callback that is installed process-wide.
				client = new HttpClient(
					new WebRequestHandler()
					{
						ClientCertificates = { AuthenticationCertificate },
						AuthenticationLevel = System.Net.Security.AuthenticationLevel.MutualAuthRequired,
						ServerCertificateValidationCallback = ServerCertificateValidationCallback
					}
				);

				client.BaseAddress = BoxillaUri;

				// Eight-second timeout per request. SendRequestAsync treats the resulting
				// cancellation as a retryable failure, so one request can take about 24 seconds
				// across its three attempts.
				client.Timeout = TimeSpan.FromSeconds(8);

				// Clearing first leaves exactly one Accept value, the table media type, on every
				// request this client sends.
				client.DefaultRequestHeaders.Accept.Clear();

				client.DefaultRequestHeaders.Accept.Add(
					new MediaTypeWithQualityHeaderValue(StringTable.GetText120())
				);

				try
				{
					// A GET to the base address returns the body stream, and a BouncyCastle client
					// handshake using TlsLoggingClient then runs over that stream. Any failure in
					// this inner block is logged only at debug level, so configuration continues
					// whatever its outcome.
					Stream receiveStream = await client.GetStreamAsync(BoxillaUri);

					var tlsclient = new TlsClientProtocol(receiveStream, new SecureRandom());

					tlsclient.Connect(new TlsLoggingClient());
				}
				catch (Exception e)
				{
					Logger.AppLogger.LogDebug(StringTable.GetString796() + e.Source + e);

					Logger.AppLogger.LogDebug(e.StackTrace);

					Logger.AppLogger.LogDebug(e.Message);

					ProvideInfoForExceptions(e);
				}

				Logger.AppLogger.LogDebug(StringTable.GetString797());
			}
			catch (IOException e)
			{
				Logger.AppLogger.Error(StringTable.GetString798() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}
			catch (Exception e)
			{
				Logger.AppLogger.Error(StringTable.GetString796() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}
		}

		/// <summary>
		/// Sign into the Boxilla Server (API) with user credentials.
		/// </summary>
		/// <param name="instanceID"></param>
		/// <param name="username"></param>
		/// <param name="password"></param>
		/// <param name="verify_login_success"></param>
		/// <returns></returns>
		public async Task<bool> LoginAsync(
			Guid instanceID,
			string username,
			string password,
			bool verify_login_success)
		{
			try
			{
				// verify_login_success returns at once without any request. The signed-in flags
				// become true but Active is set false, and the connections, token, license count
				// and timers do not change.
				if (verify_login_success)
				{
					Active = false;
					LogInSuccessful = true;
					VerifiedCredentials = true;
					RemoteAccess = true;

					return LogInSuccessful;
				}

				// The request carries the busiest MAC address, the domain name, the instance ID
				// and the given credentials. configManager.Serialize turns it into the string body
				// sent with the POST.
				ClientCredentials credentials = new ClientCredentials
				{
					Mac = GetMacAddress(StringTable.GetText005()),
					AppID = StringTable.GetString799(),
					AppVersion = ProductInfo.Version,
					InstanceID = instanceID,
					HostName = GetDomainName(),
					Username = username,
					Password = password
				};

				string encrypted_command_object_as_string = configManager.Serialize(credentials);

				// This await keeps the caller's context, so the message boxes and list updates
				// below run back on it. A request that timed out has already been retried inside
				// SendRequestAsync.
				string json_payload = await SendRequestAsync(
					HttpMethod.Post,
					LoginUri,
					encrypted_command_object_as_string,
					StageKind.USERLOGIN);

				// A null result skips the switch and falls through to the no-reply block after it.
				ApiResponse verifyCreditialsResult = configManager.Deserialize(json_payload);

				if (verifyCreditialsResult != null)
				{
					Active = true;

					// When the body carries Code 0, the last HTTP status recorded by
					// CheckForZombifyingHTTPProblem is used instead. For example, a 401 response
					// whose body deserializes with Code 0 takes the Unauthorized branch.
					if (verifyCreditialsResult.Code == 0) // BAD ERROR CODE
					{
						verifyCreditialsResult.Code = (int)ResponseCode;
					}

					switch ((HttpStatusCode)verifyCreditialsResult.Code)
					{
						case HttpStatusCode.OK:

							Logger.AppLogger.Info(StringTable.GetString800());

							// An OK reply without Data still counts as a successful login. Only
							// the notice and warning differ, and the token keeps its previous
							// value.
							if (verifyCreditialsResult.Data != null)
							{
								if (verifyCreditialsResult.Data.Connections != null && verifyCreditialsResult.Data.Connections.Count() > 0)
								{
									for (int i = 0; i < verifyCreditialsResult.Data.Connections.Count(); i++)
									{
										// Names are added only when the auto-login setting is off.
										// With it on, an OK reply still updates the license count
										// and token, but leaves the list as ConfigureAsync left
										// it.
										if (!AppSettings.Default.ActivateAutoLogIn)
										{
											Connections.Add(verifyCreditialsResult.Data.Connections[i]);
										}
									}
								}

								LicenseCount = verifyCreditialsResult.Data.LicenseCount;

								// The token replaces the static JWT, so every later request from
								// any instance sends this login's token.
								JWT = verifyCreditialsResult.Data.JWT;

								Logger.AppLogger.LogDebug(verifyCreditialsResult.Data.ToString());
							}
							else
							{
								AutoClosingMessageBox.Show(
									StringTable.GetString801() + username + StringTable.StringAt569(),
									StringTable.GetString802(),
									5000,
									MessageBoxButtons.OK,
									DialogResult.None
								);

								Logger.AppLogger.Warn(
									StringTable.GetString803() + username + StringTable.StringAt569());
							}

							Active = true;
							LogInSuccessful = true;
							VerifiedCredentials = true;
							RemoteAccess = true;

							break;

						// Forbidden shows a 5000 ms notice, then, when Data is present, a 60000 ms
						// notice with the server's message. When Data is null, Errors[0] is
						// logged. A null or empty Errors throws, and the outer catch then leaves
						// the same false flags.
						case HttpStatusCode.Forbidden:

							Active = false;
							LogInSuccessful = false;
							VerifiedCredentials = false;
							RemoteAccess = false;

							AutoClosingMessageBox.Show(
								StringTable.GetString804() + username + StringTable.GetString805(),
								StringTable.GetString806(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							if (verifyCreditialsResult.Data != null)
							{
								AutoClosingMessageBox.Show(
									StringTable.GetString807() + verifyCreditialsResult.Data.Message.ToString(),
									StringTable.GetString806(),
									60000,
									MessageBoxButtons.OK,
									DialogResult.None
								);

								Logger.AppLogger.Warn(
									StringTable.GetString808() + username
									+ StringTable.GetString809()
									+ verifyCreditialsResult.Data.Message.ToString());
							}
							else
							{
								Logger.AppLogger.Warn(
									StringTable.GetString808() + username
									+ StringTable.GetString809()
									+ verifyCreditialsResult.Errors[0].ToString());
							}

							break;

						// Unauthorized and InternalServerError follow the Forbidden pattern with a
						// single notice, logging Data.Message when present and Errors[0]
						// otherwise.
						case HttpStatusCode.Unauthorized:

							Active = false;
							LogInSuccessful = false;
							VerifiedCredentials = false;
							RemoteAccess = false;

							AutoClosingMessageBox.Show(
								StringTable.GetString810(),
								StringTable.GetString811(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							if (verifyCreditialsResult.Data != null)
							{
								Logger.AppLogger.Warn(
									StringTable.GetString812()
									+ verifyCreditialsResult.Data.Message.ToString());
							}
							else
							{
								Logger.AppLogger.Warn(
									StringTable.GetString812()
									+ verifyCreditialsResult.Errors[0].ToString());
							}

							break;

						case HttpStatusCode.InternalServerError:

							Active = false;
							LogInSuccessful = false;
							VerifiedCredentials = false;
							RemoteAccess = false;

							AutoClosingMessageBox.Show(
								StringTable.GetString813()
								+ ((int)HttpStatusCode.InternalServerError)
								+ StringTable.GetString814(),
								StringTable.GetString815(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							if (verifyCreditialsResult.Data != null)
							{
								Logger.AppLogger.Warn(
									StringTable.GetString816()
									+ ((int)HttpStatusCode.InternalServerError)
									+ StringTable.GetText014()
									+ verifyCreditialsResult.Data.Message.ToString());
							}
							else
							{
								Logger.AppLogger.Warn(
									StringTable.GetString816()
									+ ((int)HttpStatusCode.InternalServerError)
									+ StringTable.GetText014()
									+ verifyCreditialsResult.Errors[0].ToString());
							}

							break;

						// Any other code clears the flags and reports the numeric value. This
						// includes a Code 0 left unchanged because no response status had been
						// recorded.
						default:

							Active = false;
							LogInSuccessful = false;
							VerifiedCredentials = false;
							RemoteAccess = false;

							AutoClosingMessageBox.Show(
								StringTable.GetString817()
								+ verifyCreditialsResult.Code.ToString()
								+ StringTable.StringAt569(),
								StringTable.GetString818(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							Logger.AppLogger.Warn(
								StringTable.GetString819()
								+ verifyCreditialsResult.Code.ToString()
								+ StringTable.StringAt569());
							break;
					}

					return LogInSuccessful;
				}

				// Reached only when the reply did not deserialize. A notice naming
				// client.BaseAddress is shown, the flags are cleared, and both timers are stopped,
				// so a Resume or ConfigureAsync is needed to run them again.
				AutoClosingMessageBox.Show(
					StringTable.GetString820() + client.BaseAddress?.ToString() + StringTable.GetString821(),
					StringTable.GetString822(),
					5000,
					MessageBoxButtons.OK,
					DialogResult.None
				);

				Logger.AppLogger.Warn(
					StringTable.GetString823() + client.BaseAddress?.ToString() + StringTable.GetString821());

				Active = false;
				LogInSuccessful = false;
				VerifiedCredentials = false;
				RemoteAccess = false;

				Active = false;

				StopConnectivityTimer();

				StopInactivityTimer();
			}
			catch (Exception e)
			{
				// Exceptions clear the same four flags and return false; the timers are left as
				// they were.
				Active = false;
				LogInSuccessful = false;
				VerifiedCredentials = false;
				RemoteAccess = false;

				Logger.AppLogger.Error(StringTable.GetText317() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}

			return LogInSuccessful;
		}

		/// <summary>
		/// Sign into the Boxilla Server (API) with user credentials, optionally leaving the known connections as they are.
		/// </summary>
		/// <param name="instanceID"></param>
		/// <param name="username"></param>
		/// <param name="password"></param>
		/// <param name="verify_login_success"></param>
		/// <param name="reserved"></param>
		/// <param name="skipConnectionSync"></param>
		/// <returns></returns>
		public async Task<bool> LoginWithOptionsAsync(
			Guid instanceID,
			string username,
			string password,
			bool verify_login_success,
			bool reserved,
			bool skipConnectionSync)
		{
			try
			{
				// Follows LoginAsync step for step; the only difference is how Connections is
				// filled on an OK reply.
				if (verify_login_success)
				{
					Active = false;
					LogInSuccessful = true;
					VerifiedCredentials = true;
					RemoteAccess = true;

					return LogInSuccessful;
				}

				ClientCredentials credentials = new ClientCredentials
				{
					Mac = GetMacAddress(StringTable.GetText005()),
					AppID = StringTable.GetString799(),
					AppVersion = ProductInfo.Version,
					InstanceID = instanceID,
					HostName = GetDomainName(),
					Username = username,
					Password = password
				};

				string encrypted_command_object_as_string = configManager.Serialize(credentials);

				string json_payload = await SendRequestAsync(
					HttpMethod.Post,
					LoginUri,
					encrypted_command_object_as_string,
					StageKind.USERLOGIN);

				ApiResponse verifyCreditialsResult = configManager.Deserialize(json_payload);

				if (verifyCreditialsResult != null)
				{
					Active = true;

					if (verifyCreditialsResult.Code == 0) // BAD ERROR CODE
					{
						verifyCreditialsResult.Code = (int)ResponseCode;
					}

					switch ((HttpStatusCode)verifyCreditialsResult.Code)
					{
						case HttpStatusCode.OK:

							Logger.AppLogger.Info(StringTable.GetString800());

							if (verifyCreditialsResult.Data != null)
							{
								// The server list is copied only when the local list is empty and
								// skipConnectionSync is false, so an existing list is never
								// extended or duplicated here. The auto-login setting is not
								// consulted.
								if (verifyCreditialsResult.Data.Connections != null
									&& Connections.Count == 0
									&& !skipConnectionSync
									&& verifyCreditialsResult.Data.Connections.Count() > 0)
								{
									for (int i = 0; i < verifyCreditialsResult.Data.Connections.Count(); i++)
									{
										Connections.Add(verifyCreditialsResult.Data.Connections[i]);
									}
								}

								LicenseCount = verifyCreditialsResult.Data.LicenseCount;

								JWT = verifyCreditialsResult.Data.JWT;

								Logger.AppLogger.LogDebug(verifyCreditialsResult.Data.ToString());
							}
							else
							{
								AutoClosingMessageBox.Show(
									StringTable.GetString801() + username + StringTable.StringAt569(),
									StringTable.GetString802(),
									5000,
									MessageBoxButtons.OK,
									DialogResult.None
								);

								Logger.AppLogger.Warn(
									StringTable.GetString803() + username + StringTable.StringAt569());
							}

							Active = true;
							LogInSuccessful = true;
							VerifiedCredentials = true;
							RemoteAccess = true;

							break;

						case HttpStatusCode.Forbidden:

							Active = false;
							LogInSuccessful = false;
							VerifiedCredentials = false;
							RemoteAccess = false;

							AutoClosingMessageBox.Show(
								StringTable.GetString804() + username + StringTable.GetString805(),
								StringTable.GetString806(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							if (verifyCreditialsResult.Data != null)
							{
								AutoClosingMessageBox.Show(
									StringTable.GetString807() + verifyCreditialsResult.Data.Message.ToString(),
									StringTable.GetString806(),
									60000,
									MessageBoxButtons.OK,
									DialogResult.None
								);

								Logger.AppLogger.Warn(
									StringTable.GetString808() + username
									+ StringTable.GetString809()
									+ verifyCreditialsResult.Data.Message.ToString());
							}
							else
							{
								Logger.AppLogger.Warn(
									StringTable.GetString808() + username
									+ StringTable.GetString809()
									+ verifyCreditialsResult.Errors[0].ToString());
							}

							break;

						case HttpStatusCode.Unauthorized:

							Active = false;
							LogInSuccessful = false;
							VerifiedCredentials = false;
							RemoteAccess = false;

							AutoClosingMessageBox.Show(
								StringTable.GetString810(),
								StringTable.GetString811(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							if (verifyCreditialsResult.Data != null)
							{
								Logger.AppLogger.Warn(
									StringTable.GetString812()
									+ verifyCreditialsResult.Data.Message.ToString());
							}
							else
							{
								Logger.AppLogger.Warn(
									StringTable.GetString812()
									+ verifyCreditialsResult.Errors[0].ToString());
							}

							break;

						case HttpStatusCode.InternalServerError:

							Active = false;
							LogInSuccessful = false;
							VerifiedCredentials = false;
							RemoteAccess = false;

							AutoClosingMessageBox.Show(
								StringTable.GetString813()
								+ ((int)HttpStatusCode.InternalServerError)
								+ StringTable.GetString814(),
								StringTable.GetString815(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							if (verifyCreditialsResult.Data != null)
							{
								Logger.AppLogger.Warn(
									StringTable.GetString816()
									+ ((int)HttpStatusCode.InternalServerError)
									+ StringTable.GetText014()
									+ verifyCreditialsResult.Data.Message.ToString());
							}
							else
							{
								Logger.AppLogger.Warn(
									StringTable.GetString816()
									+ ((int)HttpStatusCode.InternalServerError)
									+ StringTable.GetText014()
									+ verifyCreditialsResult.Errors[0].ToString());
							}

							break;

						default:

							Active = false;
							LogInSuccessful = false;
							VerifiedCredentials = false;
							RemoteAccess = false;

							AutoClosingMessageBox.Show(
								StringTable.GetString817()
								+ verifyCreditialsResult.Code.ToString()
								+ StringTable.StringAt569(),
								StringTable.GetString818(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							Logger.AppLogger.Warn(
								StringTable.GetString819()
								+ verifyCreditialsResult.Code.ToString()
								+ StringTable.StringAt569());
							break;
					}

					return LogInSuccessful;
				}

				AutoClosingMessageBox.Show(
					StringTable.GetString820() + client.BaseAddress?.ToString() + StringTable.GetString821(),
					StringTable.GetString822(),
					5000,
					MessageBoxButtons.OK,
					DialogResult.None
				);

				Logger.AppLogger.Warn(
					StringTable.GetString823() + client.BaseAddress?.ToString() + StringTable.GetString821());

				Active = false;
				LogInSuccessful = false;
				VerifiedCredentials = false;
				RemoteAccess = false;

				Active = false;

				StopConnectivityTimer();

				StopInactivityTimer();
			}
			catch (Exception e)
			{
				Active = false;
				LogInSuccessful = false;
				VerifiedCredentials = false;
				RemoteAccess = false;

				Logger.AppLogger.Error(StringTable.GetText317() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}

			return LogInSuccessful;
		}

		/// <summary>
		/// Sign into the Boxilla Server (API) with command line parameters.
		/// </summary>
		/// <param name="instanceID"></param>
		/// <param name="cli_params"></param>
		/// <param name="verify_login_success"></param>
		/// <returns></returns>
		public async Task<bool> LoginV2Async(
		   Guid instanceID,
		   string cli_params,
		   bool verify_login_success)
		{
			try
			{
				// Same flow as LoginAsync, but posts a ClientInfo carrying cli_params to
				// LoginUriV2 instead of user credentials. The cli_params text also appears in the
				// Forbidden notices and warnings.
				if (verify_login_success)
				{
					Active = false;
					LogInSuccessful = true;
					VerifiedCredentials = true;
					RemoteAccess = true;

					return LogInSuccessful;
				}

				var client_interface = new ClientInfo
				{
					Mac = GetMacAddress(StringTable.GetText005()),
					CliID = StringTable.GetString799(),
					AppVersion = ProductInfo.Version,
					InstanceID = instanceID,
					HostName = GetDomainName(),
					Cli_params = cli_params
				};

				string encrypted_command_object_as_string = configManager.Serialize(client_interface);

				// ConfigureAwait(false) means the code after this await, including the message
				// boxes and the Connections updates, may run on a thread-pool thread rather than
				// the caller's context.
				string json_payload = await SendRequestAsync(
					HttpMethod.Post,
					LoginUriV2,
					encrypted_command_object_as_string,
					StageKind.USERLOGIN).ConfigureAwait(false);

				ApiResponse verifyCreditialsResult = configManager.Deserialize(json_payload);

				if (verifyCreditialsResult != null)
				{
					Active = true;

					if (verifyCreditialsResult.Code == 0) // BAD ERROR CODE
					{
						verifyCreditialsResult.Code = (int)ResponseCode;
					}

					switch ((HttpStatusCode)verifyCreditialsResult.Code)
					{
						case HttpStatusCode.OK:

							Logger.AppLogger.Info(StringTable.GetString800());

							if (verifyCreditialsResult.Data != null)
							{
								// Every name from the server is appended with no setting check and
								// no duplicate check. Two successful V2 logins without a
								// reconfigure in between therefore list each name twice.
								if (verifyCreditialsResult.Data.Connections != null && verifyCreditialsResult.Data.Connections.Count() > 0)
								{
									for (int i = 0; i < verifyCreditialsResult.Data.Connections.Count(); i++)
									{
										Connections.Add(verifyCreditialsResult.Data.Connections[i]);
									}
								}

								LicenseCount = verifyCreditialsResult.Data.LicenseCount;

								JWT = verifyCreditialsResult.Data.JWT;

								Logger.AppLogger.LogDebug(verifyCreditialsResult.Data.ToString());
							}
							else
							{
								AutoClosingMessageBox.Show(
									StringTable.GetString889(),
									StringTable.GetString802(),
									5000,
									MessageBoxButtons.OK,
									DialogResult.None
								);

								Logger.AppLogger.Warn(StringTable.GetString890());
							}

							Active = true;
							LogInSuccessful = true;
							VerifiedCredentials = true;
							RemoteAccess = true;
							break;

						case HttpStatusCode.Forbidden:

							Active = false;
							LogInSuccessful = false;
							VerifiedCredentials = false;
							RemoteAccess = false;

							AutoClosingMessageBox.Show(
								StringTable.GetString804() + cli_params + StringTable.GetString805(),
								StringTable.GetString806(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							if (verifyCreditialsResult.Data != null)
							{
								AutoClosingMessageBox.Show(
									StringTable.GetString807() + verifyCreditialsResult.Data.Message.ToString(),
									StringTable.GetString806(),
									60000,
									MessageBoxButtons.OK,
									DialogResult.None
								);

								Logger.AppLogger.Warn(
									StringTable.GetString808() + cli_params
									+ StringTable.GetString809()
									+ verifyCreditialsResult.Data.Message.ToString());
							}
							else
							{
								Logger.AppLogger.Warn(
									StringTable.GetString808() + cli_params
									+ StringTable.GetString809()
									+ verifyCreditialsResult.Errors[0].ToString());
							}

							break;

						case HttpStatusCode.Unauthorized:

							Active = false;
							LogInSuccessful = false;
							VerifiedCredentials = false;
							RemoteAccess = false;

							AutoClosingMessageBox.Show(
								StringTable.GetString810(),
								StringTable.GetString811(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							if (verifyCreditialsResult.Data != null)
							{
								Logger.AppLogger.Warn(
									StringTable.GetString812()
									+ verifyCreditialsResult.Data.Message.ToString());
							}
							else
							{
								Logger.AppLogger.Warn(
									StringTable.GetString812()
									+ verifyCreditialsResult.Errors[0].ToString());
							}

							break;

						case HttpStatusCode.InternalServerError:

							Active = false;
							LogInSuccessful = false;
							VerifiedCredentials = false;
							RemoteAccess = false;

							AutoClosingMessageBox.Show(
								StringTable.GetString813()
								+ ((int)HttpStatusCode.InternalServerError)
								+ StringTable.GetString814(),
								StringTable.GetString815(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							if (verifyCreditialsResult.Data != null)
							{
								Logger.AppLogger.Warn(
									StringTable.GetString816()
									+ ((int)HttpStatusCode.InternalServerError)
									+ StringTable.GetText014()
									+ verifyCreditialsResult.Data.Message.ToString());
							}
							else
							{
								Logger.AppLogger.Warn(
									StringTable.GetString816()
									+ ((int)HttpStatusCode.InternalServerError)
									+ StringTable.GetText014()
									+ verifyCreditialsResult.Errors[0].ToString());
							}

							break;

						default:

							Active = false;
							LogInSuccessful = false;
							VerifiedCredentials = false;
							RemoteAccess = false;

							AutoClosingMessageBox.Show(
								StringTable.GetString817()
								+ verifyCreditialsResult.Code.ToString()
								+ StringTable.StringAt569(),
								StringTable.GetString818(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							Logger.AppLogger.Warn(
								StringTable.GetString819()
								+ verifyCreditialsResult.Code.ToString()
								+ StringTable.StringAt569());
							break;
					}

					return LogInSuccessful;
				}

				AutoClosingMessageBox.Show(
					StringTable.GetString820() + client.BaseAddress?.ToString() + StringTable.GetString821(),
					StringTable.GetString822(),
					5000,
					MessageBoxButtons.OK,
					DialogResult.None
				);

				Logger.AppLogger.Warn(
					StringTable.GetString823() + client.BaseAddress?.ToString() + StringTable.GetString821());

				Active = false;
				LogInSuccessful = false;
				VerifiedCredentials = false;
				RemoteAccess = false;

				Active = false;

				StopConnectivityTimer();

				StopInactivityTimer();
			}
			catch (Exception e)
			{
				Active = false;
				LogInSuccessful = false;
				VerifiedCredentials = false;
				RemoteAccess = false;

				Logger.AppLogger.Error(StringTable.GetText317() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}

			return LogInSuccessful;
		}

		#endregion SIGN IN METHODS

		#region SIGN OUT METHODS

		/// <summary>
		/// Asynchronous Sign Out to Boxilla Server.
		/// </summary>
		/// <param name="instanceID"></param>
		/// <param name="username"></param>
		/// <param name="verify_signout_success"></param>
		public async Task<bool> LogoutAsync(
			Guid instanceID,
			string username,
			bool verify_signout_success
		)
		{
			ApiResponse verifyLogoutResult = null;

			string json_payload = StringTable.GetText005();

			try
			{
				// verify_signout_success reports success without contacting the server and leaves
				// both timers running.
				if (verify_signout_success)
				{
					Active = false;
					LogOutSuccessful = true;
					VerifiedCredentials = false;
					RemoteAccess = false;

					return LogOutSuccessful;
				}

				// Logout sends the same identity fields as login minus the password, using the
				// DELETE method.
				ClientRegistration registration = new ClientRegistration
				{
					Mac = GetMacAddress(StringTable.GetText005()),
					AppID = StringTable.GetString799(),
					AppVersion = ProductInfo.Version,
					InstanceID = instanceID,
					HostName = GetDomainName(),
					Username = username
				};

				string encrypted_command_object_as_string = configManager.Serialize(registration);

				json_payload = await SendRequestAsync(
					HttpMethod.Delete,
					LogoutUri,
					encrypted_command_object_as_string,
					StageKind.USERLOGOUT);

				verifyLogoutResult = configManager.Deserialize(json_payload);

				if (verifyLogoutResult != null)
				{
					if (verifyLogoutResult.Code == 0) // BAD ERROR CODE
					{
						verifyLogoutResult.Code = (int)ResponseCode;
					}

					switch ((HttpStatusCode)verifyLogoutResult.Code)
					{
						// Only OK ends the session cleanly: both timers stop, the license count is
						// refreshed when Data is present, and Active becomes false.
						case HttpStatusCode.OK:

							Logger.AppLogger.Info(StringTable.GetString824());

							StopInactivityTimer();

							StopConnectivityTimer();

							if (verifyLogoutResult.Data != null)
							{
								LicenseCount = verifyLogoutResult.Data.LicenseCount;
							}

							Active = false;
							LogOutSuccessful = true;
							VerifiedCredentials = false;
							RemoteAccess = false;

							break;

						// NotFound, InternalServerError and any other code all keep Active true,
						// stop both timers and call the session-expired handler with its last flag
						// false. Only NotFound and InternalServerError also show a notice.
						case HttpStatusCode.NotFound:

							LogOutSuccessful = false;
							VerifiedCredentials = false;
							RemoteAccess = false;
							Active = true;

							AutoClosingMessageBox.Show(
								StringTable.GetString825() + ((int)HttpStatusCode.NotFound)
								+ StringTable.GetString814(),
								StringTable.GetString826(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							if (verifyLogoutResult.Data != null)
							{
								Logger.AppLogger.Warn(
									StringTable.GetString827() + ((int)HttpStatusCode.NotFound)
									+ StringTable.GetString828()
									+ verifyLogoutResult.Data.Message.ToString());
							}
							else
							{
								Logger.AppLogger.Warn(
									StringTable.GetString827() + ((int)HttpStatusCode.NotFound)
									+ StringTable.GetString828()
									+ verifyLogoutResult.Errors[0].ToString());
							}

							StopInactivityTimer();

							StopConnectivityTimer();

							BoxillaSessionExpiredHandler?.Invoke(StringTable.GetText005(), true, true, false);

							break;

						case HttpStatusCode.InternalServerError:

							LogOutSuccessful = false;
							VerifiedCredentials = false;
							RemoteAccess = false;
							Active = true;

							AutoClosingMessageBox.Show(
								StringTable.GetString813()
								+ ((int)HttpStatusCode.InternalServerError)
								+ StringTable.GetString814(),
								StringTable.GetString829(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							if (verifyLogoutResult.Data != null)
							{
								Logger.AppLogger.Warn(
									StringTable.GetString830()
									+ ((int)HttpStatusCode.InternalServerError)
									+ StringTable.GetText014()
									+ verifyLogoutResult.Data.Message.ToString());
							}
							else
							{
								Logger.AppLogger.Warn(
									StringTable.GetString830()
									+ ((int)HttpStatusCode.InternalServerError)
									+ StringTable.GetText014()
									+ verifyLogoutResult.Errors[0].ToString());
							}

							StopInactivityTimer();

							StopConnectivityTimer();

							BoxillaSessionExpiredHandler?.Invoke(StringTable.GetText005(), true, true, false);

							break;

						default:

							LogOutSuccessful = false;
							VerifiedCredentials = false;
							RemoteAccess = false;
							Active = true;

							Logger.AppLogger.Warn(
								StringTable.GetString831()
								+ verifyLogoutResult.Code.ToString()
								+ StringTable.StringAt569());

							StopInactivityTimer();

							StopConnectivityTimer();

							BoxillaSessionExpiredHandler?.Invoke(StringTable.GetText005(), true, true, false);
							break;
					}

					return LogOutSuccessful;
				}

				// No deserialized reply: both timers stop, all flags are cleared, a notice is
				// shown, and the owner is notified as for a failed logout.
				StopInactivityTimer();

				StopConnectivityTimer();

				Active = false;
				LogOutSuccessful = false;
				VerifiedCredentials = false;
				RemoteAccess = false;

				AutoClosingMessageBox.Show(
					StringTable.GetString832(),
					StringTable.GetString833(),
					5000,
					MessageBoxButtons.OK,
					DialogResult.None
				);

				Logger.AppLogger.Warn(StringTable.GetString834());

				BoxillaSessionExpiredHandler?.Invoke(StringTable.GetText005(), true, true, false);
			}
			catch (Exception e)
			{
				// An exception changes only LogOutSuccessful. Active, VerifiedCredentials and
				// RemoteAccess keep their values from before the call, and the timers keep
				// running.
				LogOutSuccessful = false;

				Logger.AppLogger.Error(StringTable.GetString835() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}

			return LogOutSuccessful;
		}

		/// <summary>
		/// Asynchronous Sign Out to Boxilla Server with command line parameters.
		/// </summary>
		/// <param name="instanceID"></param>
		/// <param name="cli_params"></param>
		/// <param name="verify_signout_success"></param>
		public
			async Task<bool> LogoutV2Async
		(
			Guid instanceID,
			string cli_params,
			bool verify_signout_success
		)
		{
			string json_payload = StringTable.GetText005();

			try
			{
				// Mirrors LogoutAsync, but sends a ClientInfoBasic with cli_params to LogoutUriV2.
				// Because of ConfigureAwait(false), its continuation may run off the caller's
				// context.
				if (verify_signout_success)
				{
					Active = false;
					LogOutSuccessful = true;
					VerifiedCredentials = false;
					RemoteAccess = false;

					return LogOutSuccessful;
				}

				var client_interface = new ClientInfoBasic
				{
					Mac = GetMacAddress(StringTable.GetText005()),
					CliID = StringTable.GetString799(),
					AppVersion = ProductInfo.Version,
					InstanceID = instanceID,
					HostName = GetDomainName(),
					Cli_params = cli_params
				};

				string encrypted_command_object_as_string = configManager.Serialize(client_interface);

				json_payload = await SendRequestAsync(
					HttpMethod.Delete,
					LogoutUriV2,
					encrypted_command_object_as_string,
					StageKind.USERLOGOUT).ConfigureAwait(false);

				ApiResponse verifyLogoutResult = configManager.Deserialize(json_payload);

				if (verifyLogoutResult != null)
				{
					if (verifyLogoutResult.Code == 0) // BAD ERROR CODE
					{
						verifyLogoutResult.Code = (int)ResponseCode;
					}

					switch ((HttpStatusCode)verifyLogoutResult.Code)
					{
						case HttpStatusCode.OK:

							Logger.AppLogger.Info(StringTable.GetString824());

							StopInactivityTimer();

							StopConnectivityTimer();

							if (verifyLogoutResult.Data != null)
							{
								LicenseCount = verifyLogoutResult.Data.LicenseCount;
							}

							Active = false;
							LogOutSuccessful = true;
							VerifiedCredentials = false;
							RemoteAccess = false;

							break;

						case HttpStatusCode.NotFound:

							LogOutSuccessful = false;
							VerifiedCredentials = false;
							RemoteAccess = false;
							Active = true;

							AutoClosingMessageBox.Show(
								StringTable.GetString825() + ((int)HttpStatusCode.NotFound)
								+ StringTable.GetString814(),
								StringTable.GetString826(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							if (verifyLogoutResult.Data != null)
							{
								Logger.AppLogger.Warn(
									StringTable.GetString827() + ((int)HttpStatusCode.NotFound)
									+ StringTable.GetString828()
									+ verifyLogoutResult.Data.Message.ToString());
							}
							else
							{
								Logger.AppLogger.Warn(
									StringTable.GetString827() + ((int)HttpStatusCode.NotFound)
									+ StringTable.GetString828()
									+ verifyLogoutResult.Errors[0].ToString());
							}

							StopInactivityTimer();

							StopConnectivityTimer();

							BoxillaSessionExpiredHandler?.Invoke(StringTable.GetText005(), true, true, false);

							break;

						case HttpStatusCode.InternalServerError:

							LogOutSuccessful = false;
							VerifiedCredentials = false;
							RemoteAccess = false;
							Active = true;

							AutoClosingMessageBox.Show(
								StringTable.GetString813()
								+ ((int)HttpStatusCode.InternalServerError)
								+ StringTable.GetString814(),
								StringTable.GetString829(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							if (verifyLogoutResult.Data != null)
							{
								Logger.AppLogger.Warn(
									StringTable.GetString830()
									+ ((int)HttpStatusCode.InternalServerError)
									+ StringTable.GetText014()
									+ verifyLogoutResult.Data.Message.ToString());
							}
							else
							{
								Logger.AppLogger.Warn(
									StringTable.GetString830()
									+ ((int)HttpStatusCode.InternalServerError)
									+ StringTable.GetText014()
									+ verifyLogoutResult.Errors[0].ToString());
							}

							StopInactivityTimer();

							StopConnectivityTimer();

							BoxillaSessionExpiredHandler?.Invoke(StringTable.GetText005(), true, true, false);

							break;

						default:

							LogOutSuccessful = false;
							VerifiedCredentials = false;
							RemoteAccess = false;
							Active = true;

							Logger.AppLogger.Warn(
								StringTable.GetString831()
								+ verifyLogoutResult.Code.ToString()
								+ StringTable.StringAt569());

							StopInactivityTimer();

							StopConnectivityTimer();

							BoxillaSessionExpiredHandler?.Invoke(StringTable.GetText005(), true, true, false);

							break;
					}

					return LogOutSuccessful;
				}

				StopInactivityTimer();

				StopConnectivityTimer();

				Active = false;
				LogOutSuccessful = false;
				VerifiedCredentials = false;
				RemoteAccess = false;

				AutoClosingMessageBox.Show(
					StringTable.GetString832(),
					StringTable.GetString833(),
					5000,
					MessageBoxButtons.OK,
					DialogResult.None
				);

				Logger.AppLogger.Warn(StringTable.GetString834());

				BoxillaSessionExpiredHandler?.Invoke(StringTable.GetText005(), true, true, false);
			}
			catch (Exception e)
			{
				LogOutSuccessful = false;

				Logger.AppLogger.Error(StringTable.GetString835() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}

			return LogOutSuccessful;
		}

		#endregion SIGN OUT METHODS

		#region ServiceManager - Boxilla Server Internal Messaging

		/// <summary>
		/// Call to asynchronously launch a Connection.
		/// </summary>
		/// <param name="instanceID"></param>
		/// <param name="connectionName"></param>
		/// <param name="connectionID"></param>
		/// <returns></returns>
		public async Task<ConnectionData> LaunchConnectionAsync(
			Guid instanceID,
			string connectionName,
			Guid connectionID
		)
		{
			// Returns the server's connection data only for an OK reply that carries Data; every
			// other outcome returns null.
			ConnectionData launched = null;

			string json_payload = StringTable.GetText005();

			try
			{
				var client_interface = new SessionInfo
				{
					Mac = GetMacAddress(StringTable.GetText005()),
					AppID = StringTable.GetString799(),
					AppVersion = ProductInfo.Version,
					InstanceID = instanceID,
					ConnectionID = connectionID,
					HostName = GetDomainName(),
					ConnectionName = connectionName
				};

				string encrypted_command_object_as_string = configManager.Serialize(client_interface);

				// Version-one launches use PUT to LaunchConnectionUri, while
				// LaunchConnectionV2Async uses POST.
				json_payload = await SendRequestAsync(
					HttpMethod.Put,
					LaunchConnectionUri,
					encrypted_command_object_as_string,
					StageKind.CLILAUNCH);

				ApiResponse protocolHandlerResult = configManager.Deserialize(json_payload);

				if (protocolHandlerResult != null)
				{
					// Counts any deserialized reply, refusals included. The HTTP-level Completed
					// and Failure launch counts are kept separately by ProcessHttpResponseMessage.
					Success_API_Launch++;

					Logger.AppLogger.LogDebug(StringTable.GetString836() + Success_API_Launch.ToString());

					Active = true;

					if (protocolHandlerResult.Code == 0) // BAD ERROR CODE
					{
						protocolHandlerResult.Code = (int)ResponseCode;
					}

					switch ((HttpStatusCode)protocolHandlerResult.Code)
					{
						case HttpStatusCode.OK:

							Logger.AppLogger.Info(StringTable.GetString837() + connectionName);

							// Both timers stop while a connection is live, so neither the
							// inactivity timeout nor the periodic connectivity callback fires
							// during it. The terminate methods restart them when activeLaunches
							// returns to zero.
							StopInactivityTimer();

							StopConnectivityTimer();

							if (protocolHandlerResult.Data != null)
							{
								LicenseCount = protocolHandlerResult.Data.LicenseCount;

								launched = protocolHandlerResult.Data;
							}

							// The counter rises on every OK reply, even when Data is null and the
							// method returns null. For example, two successful launches give 2,
							// and the timers restart only after both have been terminated.
							activeLaunches++;

							break;

						case HttpStatusCode.Forbidden:

							AutoClosingMessageBox.Show(
								StringTable.GetString838() + connectionName + StringTable.GetString839(),
								StringTable.GetString840(),
								9500,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							if (protocolHandlerResult.Data != null)
							{
								Logger.AppLogger.Warn(
									StringTable.GetString841() + connectionName +
									StringTable.GetText028() + protocolHandlerResult.Data.Message.ToString());
							}
							else
							{
								Logger.AppLogger.Warn(
									StringTable.GetString841() + connectionName +
									StringTable.GetText028() + protocolHandlerResult.Errors[0].ToString());
							}

							// A refused launch counts as activity. The restart has no effect if an
							// earlier launch has already stopped the timer.
							Reset_Inactivity_Timer();

							break;

						case HttpStatusCode.InternalServerError:

							AutoClosingMessageBox.Show(
								StringTable.GetString842() + connectionName
								+ StringTable.GetString843()
								+ ((int)HttpStatusCode.InternalServerError)
								+ StringTable.GetString814(),
								StringTable.GetString844(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							if (protocolHandlerResult.Data != null)
							{
								Logger.AppLogger.Warn(
									StringTable.GetString845() + connectionName +
									StringTable.GetString843()
									+ ((int)HttpStatusCode.InternalServerError) + StringTable.GetText014()
									+ protocolHandlerResult.Data.Message.ToString());
							}
							else
							{
								Logger.AppLogger.Warn(
									StringTable.GetString845() + connectionName +
									StringTable.GetString843()
									+ ((int)HttpStatusCode.InternalServerError) + StringTable.GetText014()
									+ protocolHandlerResult.Errors[0].ToString());
							}

							Reset_Inactivity_Timer();

							break;

						default:

							// Any other code shows and logs the numeric code with the connection
							// name and restarts the inactivity timer, as the refusal cases do.
							AutoClosingMessageBox.Show(
								StringTable.GetString846() + connectionName
								+ StringTable.GetString843()
								+ protocolHandlerResult.Code.ToString()
								+ StringTable.GetString847(),
								StringTable.GetString848(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							Logger.AppLogger.Warn(
								StringTable.GetString846() + connectionName
								+ StringTable.GetString843()
								+ protocolHandlerResult.Code.ToString()
								+ StringTable.GetString849());

							Reset_Inactivity_Timer();

							break;
					}
				}
				else
				{
					// No deserialized reply: Active is cleared, both timers stop, and the
					// session-expired handler receives the connection name with its first two
					// flags true.
					Active = false;

					AutoClosingMessageBox.Show(
						StringTable.GetString820() + client.BaseAddress?.ToString() + StringTable.GetString821(),
						StringTable.GetString850(),
						5000,
						MessageBoxButtons.OK,
						DialogResult.None
					);

					Logger.AppLogger.Warn(
						StringTable.GetString851() + client.BaseAddress?.ToString() + StringTable.GetString821());

					StopConnectivityTimer();

					StopInactivityTimer();

					BoxillaSessionExpiredHandler?.Invoke(connectionName, true, true, false);
				}
			}
			catch (Exception e)
			{
				// Exceptions are only logged. Active, the timers and activeLaunches keep their
				// values, and null is returned.
				Logger.AppLogger.Error(StringTable.GetString846() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}

			return launched;
		}

		/// <summary>
		/// Call to asynchronously launch a Connection with command line parameters.
		/// </summary>
		/// <param name="instanceID"></param>
		/// <param name="connectionName"></param>
		/// <param name="connectionID"></param>
		/// <param name="cli_params"></param>
		/// <returns></returns>
		public async Task<ConnectionData> LaunchConnectionV2Async(
			Guid instanceID,
			string connectionName,
			Guid connectionID,
			string cli_params
		)
		{
			ConnectionData launched = null;

			string json_payload = StringTable.GetText005();

			try
			{
				// Same outcome handling as LaunchConnectionAsync, with LaunchSessionInfo carrying
				// cli_params and POSTed to LaunchConnectionUriV2.
				var client_interface = new LaunchSessionInfo
				{
					Mac = GetMacAddress(StringTable.GetText005()),
					AppId = StringTable.GetString799(),
					AppVersion = ProductInfo.Version,
					InstanceID = instanceID,
					ConnectionID = connectionID,
					HostName = GetDomainName(),
					ConnectionName = connectionName,
					Cli_params = cli_params
				};

				string encrypted_command_object_as_string = configManager.Serialize(client_interface);

				json_payload = await SendRequestAsync(
					HttpMethod.Post,
					LaunchConnectionUriV2,
					encrypted_command_object_as_string,
					StageKind.CLILAUNCH).ConfigureAwait(false);

				ApiResponse protocolHandlerResult = configManager.Deserialize(json_payload);

				if (protocolHandlerResult != null)
				{
					Success_API_Launch++;

					Logger.AppLogger.LogDebug(StringTable.GetString836() + Success_API_Launch.ToString());

					Active = true;

					if (protocolHandlerResult.Code == 0) // BAD ERROR CODE
					{
						protocolHandlerResult.Code = (int)ResponseCode;
					}

					switch ((HttpStatusCode)protocolHandlerResult.Code)
					{
						case HttpStatusCode.OK:

							Logger.AppLogger.Info(StringTable.GetString837() + connectionName);

							StopInactivityTimer();

							StopConnectivityTimer();

							if (protocolHandlerResult.Data != null)
							{
								LicenseCount = protocolHandlerResult.Data.LicenseCount;

								launched = protocolHandlerResult.Data;
							}

							activeLaunches++;

							break;

						case HttpStatusCode.Forbidden:

							// When Data is null, the null-conditional chain
							// Data?.Message.ToString() yields null and the concatenation adds
							// nothing, so the notice is still shown.
							AutoClosingMessageBox.Show(
								StringTable.GetString838() + connectionName
								+ StringTable.GetText283() + protocolHandlerResult.Data?.Message.ToString(),
								StringTable.GetString840(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							if (protocolHandlerResult.Data != null)
							{
								Logger.AppLogger.Warn(
									StringTable.GetString841() + connectionName +
									StringTable.GetText028() + protocolHandlerResult.Data.Message.ToString());
							}
							else
							{
								Logger.AppLogger.Warn(
									StringTable.GetString841() + connectionName +
									StringTable.GetText028() + protocolHandlerResult.Errors[0].ToString());
							}

							Reset_Inactivity_Timer();

							break;

						case HttpStatusCode.InternalServerError:

							AutoClosingMessageBox.Show(
								StringTable.GetString842() + connectionName
								+ StringTable.GetString843()
								+ ((int)HttpStatusCode.InternalServerError)
								+ StringTable.GetString814(),
								StringTable.GetString844(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							if (protocolHandlerResult.Data != null)
							{
								Logger.AppLogger.Warn(
									StringTable.GetString845() + connectionName +
									StringTable.GetString843()
									+ ((int)HttpStatusCode.InternalServerError) + StringTable.GetText014()
									+ protocolHandlerResult.Data.Message.ToString());
							}
							else
							{
								Logger.AppLogger.Warn(
									StringTable.GetString845() + connectionName +
									StringTable.GetString843()
									+ ((int)HttpStatusCode.InternalServerError) + StringTable.GetText014()
									+ protocolHandlerResult.Errors[0].ToString());
							}

							Reset_Inactivity_Timer();

							break;

						default:

							AutoClosingMessageBox.Show(
								StringTable.GetString846() + connectionName
								+ StringTable.GetString843()
								+ protocolHandlerResult.Code.ToString()
								+ StringTable.GetString847(),
								StringTable.GetString848(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							Logger.AppLogger.Warn(
								StringTable.GetString846() + connectionName
								+ StringTable.GetString843()
								+ protocolHandlerResult.Code.ToString()
								+ StringTable.GetString849());

							Reset_Inactivity_Timer();

							break;
					}
				}
				else
				{
					Active = false;

					AutoClosingMessageBox.Show(
						StringTable.GetString820() + client.BaseAddress?.ToString() + StringTable.GetString821(),
						StringTable.GetString850(),
						5000,
						MessageBoxButtons.OK,
						DialogResult.None
					);

					Logger.AppLogger.Warn(
						StringTable.GetString851() + client.BaseAddress?.ToString() + StringTable.GetString821());

					StopConnectivityTimer();

					StopInactivityTimer();

					BoxillaSessionExpiredHandler?.Invoke(connectionName, true, true, false);
				}
			}
			catch (Exception e)
			{
				Logger.AppLogger.Error(StringTable.GetString846() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}

			return launched;
		}

		/// <summary>
		/// Send a heartbeat for a launched Connection.
		/// Element 0 reports a response from the server, element 1 a valid heartbeat.
		/// </summary>
		public async Task<bool[]> HeartbeatAsync(
		   Guid instanceID,
		   string username,
		   string connectionName,
		   Guid connectionID,
		   int sequenceNumber
		)
		{
			// Both elements start false. Element 0 becomes true whenever a reply deserializes,
			// whatever its code. Element 1 becomes true only for an OK reply whose Data echoes
			// this connectionID and sequenceNumber. For example, sending sequence 7 and receiving
			// sequence 6 returns [true, false] and increments Failure_Heartbeat.
			bool[] heartbeatStatus = new bool[2];

			string json_payload = StringTable.GetText005();

			try
			{
				var client_interface = new HandshakeRequest
				{
					Mac = GetMacAddress(StringTable.GetText005()),
					AppID = StringTable.GetString799(),
					AppVersion = ProductInfo.Version,
					InstanceID = instanceID,
					ConnectionID = connectionID,
					HostName = GetDomainName(),
					Username = username,
					ConnectionName = connectionName,
					SequenceNumber = sequenceNumber
				};

				string encrypted_command_object_as_string = configManager.Serialize(client_interface);

				json_payload = await SendRequestAsync(
					HttpMethod.Post,
					HeartbeatUri,
					encrypted_command_object_as_string,
					StageKind.CLIHEARTBEAT);

				ApiResponse heartbeatResult = configManager.Deserialize(json_payload);

				if (heartbeatResult != null)
				{
					// Counts deserialized replies, not valid heartbeats. A 500 reply is counted
					// here once, and as a failure twice: once by ProcessHttpResponseMessage and
					// once in its case below.
					Success_Heartbeat++;

					Logger.AppLogger.LogDebug(StringTable.GetString866() + Success_Heartbeat.ToString());

					Active = true;

					if (heartbeatResult.Code == 0) // BAD ERROR CODE
					{
						heartbeatResult.Code = (int)ResponseCode;
					}

					switch ((HttpStatusCode)heartbeatResult.Code)
					{
						case HttpStatusCode.OK:

							Logger.AppLogger.Info(StringTable.GetString867() + connectionName + StringTable.GetString868());

							// An OK reply without Data returns [true, false] and counts no
							// failure.
							if (heartbeatResult.Data != null)
							{
								// The reply must echo both the connection and the sequence number
								// before its license count is taken, so a reply for another
								// connection or sequence never updates LicenseCount.
								if (heartbeatResult.Data.ConnectionID == connectionID)
								{
									if (heartbeatResult.Data.SequenceNumber == sequenceNumber)
									{
										LicenseCount = heartbeatResult.Data.LicenseCount;

										heartbeatStatus[1] = true;
									}
									else
									{
										Failure_Heartbeat++;
									}
								}
								else
								{
									Failure_Heartbeat++;
								}
							}

							break;

						case HttpStatusCode.Unauthorized:

							Logger.AppLogger.Warn(StringTable.GetString869() + connectionName + StringTable.GetString870());

							Failure_Heartbeat++;

							break;

						case HttpStatusCode.InternalServerError:

							if (heartbeatResult.Data != null)
							{
								Logger.AppLogger.Warn(StringTable.GetString871() + connectionName + StringTable.GetString843() + ((int)HttpStatusCode.InternalServerError) + StringTable.GetText014() + heartbeatResult.Data.Message.ToString());
							}
							else
							{
								Logger.AppLogger.Warn(StringTable.GetString871() + connectionName + StringTable.GetString843() + ((int)HttpStatusCode.InternalServerError) + StringTable.GetText014() + heartbeatResult.Errors[0].ToString());
							}

							Failure_Heartbeat++;

							break;

						default:

							Logger.AppLogger.Warn(StringTable.GetString869() + connectionName + StringTable.GetString843() + heartbeatResult.Code.ToString() + StringTable.StringAt569());

							Failure_Heartbeat++;

							break;
					}

					heartbeatStatus[0] = true;
				}
				else
				{
					// No deserialized reply leaves both elements false. Unlike the launch and
					// terminate calls, no timers change and the owner is not notified.
					Logger.AppLogger.Warn(StringTable.GetString867() + connectionName + StringTable.GetString872());

					Failure_Heartbeat++;
				}
			}
			catch (Exception e)
			{
				Logger.AppLogger.Error(StringTable.GetString873() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}

			return heartbeatStatus;
		}

		/// <summary>
		/// Send a heartbeat with command line parameters for a launched Connection.
		/// Element 0 reports a response from the server, element 1 a valid heartbeat.
		/// </summary>
		public async Task<bool[]> HeartbeatV2Async(
		   Guid instanceID,
		   string cli_params,
		   string connectionName,
		   Guid connectionID,
		   int sequenceNumber
		)
		{
			bool[] heartbeatStatus = new bool[2];

			string json_payload = StringTable.GetText005();

			try
			{
				// Same logic as HeartbeatAsync, sending a LaunchRequest with cli_params in place
				// of the user name to HeartbeatUriV2.
				var client_interface = new LaunchRequest
				{
					Mac = GetMacAddress(StringTable.GetText005()),
					AppID = StringTable.GetString799(),
					AppVersion = ProductInfo.Version,
					InstanceID = instanceID,
					ConnectionID = connectionID,
					HostName = GetDomainName(),
					Cli_params = cli_params,
					ConnectionName = connectionName,
					SequenceNumber = sequenceNumber
				};

				string encrypted_command_object_as_string = configManager.Serialize(client_interface);

				json_payload = await SendRequestAsync(
					HttpMethod.Post,
					HeartbeatUriV2,
					encrypted_command_object_as_string,
					StageKind.CLIHEARTBEAT).ConfigureAwait(false);

				ApiResponse heartbeatResult = configManager.Deserialize(json_payload);

				if (heartbeatResult != null)
				{
					Success_Heartbeat++;

					Logger.AppLogger.LogDebug(StringTable.GetString866() + Success_Heartbeat.ToString());

					Active = true;

					if (heartbeatResult.Code == 0) // BAD ERROR CODE
					{
						heartbeatResult.Code = (int)ResponseCode;
					}

					switch ((HttpStatusCode)heartbeatResult.Code)
					{
						case HttpStatusCode.OK:

							Logger.AppLogger.Info(StringTable.GetString867() + connectionName + StringTable.GetString868());

							if (heartbeatResult.Data != null)
							{
								if (heartbeatResult.Data.ConnectionID == connectionID)
								{
									if (heartbeatResult.Data.SequenceNumber == sequenceNumber)
									{
										LicenseCount = heartbeatResult.Data.LicenseCount;

										heartbeatStatus[1] = true;
									}
									else
									{
										Failure_Heartbeat++;
									}
								}
								else
								{
									Failure_Heartbeat++;
								}
							}

							break;

						case HttpStatusCode.Unauthorized:

							Logger.AppLogger.Warn(StringTable.GetString869() + connectionName + StringTable.GetString870());

							Failure_Heartbeat++;

							break;

						case HttpStatusCode.InternalServerError:

							if (heartbeatResult.Data != null)
							{
								Logger.AppLogger.Warn(StringTable.GetString871() + connectionName + StringTable.GetString843() + ((int)HttpStatusCode.InternalServerError) + StringTable.GetText014() + heartbeatResult.Data.Message.ToString());
							}
							else
							{
								Logger.AppLogger.Warn(StringTable.GetString871() + connectionName + StringTable.GetString843() + ((int)HttpStatusCode.InternalServerError) + StringTable.GetText014() + heartbeatResult.Errors[0].ToString());
							}

							Failure_Heartbeat++;

							break;

						default:

							Logger.AppLogger.Warn(StringTable.GetString869() + connectionName + StringTable.GetString843() + heartbeatResult.Code.ToString() + StringTable.StringAt569());

							Failure_Heartbeat++;

							break;
					}

					heartbeatStatus[0] = true;
				}
				else
				{
					Logger.AppLogger.Warn(StringTable.GetString867() + connectionName + StringTable.GetString872());

					Failure_Heartbeat++;
				}
			}
			catch (Exception e)
			{
				Logger.AppLogger.Error(StringTable.GetString873() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}

			return heartbeatStatus;
		}

		/// <summary>
		/// Call to asynchronously terminate a launched Connection and de-register it at the server.
		/// </summary>
		/// <param name="instanceID"></param>
		/// <param name="connectionName"></param>
		/// <param name="connectionID"></param>
		/// <param name="skipServerCall"></param>
		/// <returns></returns>
		public async Task<bool> TerminateConnectionAsync
		(
				Guid instanceID,
				string connectionName,
				Guid connectionID,
				bool skipServerCall
		)
		{
			bool terminated = false;

			string json_payload = StringTable.GetText005();

			try
			{
				// skipServerCall returns false at once, before the activeLaunches decrement and
				// timer restart at the end, so a skipped call leaves the count and the timers
				// unchanged.
				if (skipServerCall)
				{
					return terminated;
				}

				var client_interface = new SessionInfo
				{
					Mac = GetMacAddress(StringTable.GetText005()),
					AppID = StringTable.GetString799(),
					AppVersion = ProductInfo.Version,
					InstanceID = instanceID,
					ConnectionID = connectionID,
					HostName = GetDomainName(),
					ConnectionName = connectionName
				};

				string encrypted_command_object_as_string = configManager.Serialize(client_interface);

				json_payload = await SendRequestAsync
				(
					HttpMethod.Delete,
					TerminateConnectionUri,
					encrypted_command_object_as_string,
					StageKind.CLITERMINATION
				);

				ApiResponse protocolHandlerResult = configManager.Deserialize(json_payload);

				if (protocolHandlerResult != null)
				{
					// Counted for any deserialized reply; only OK sets the return value to true.
					Success_API_Terminate++;

					Logger.AppLogger.LogDebug(StringTable.GetString852() + Success_API_Terminate.ToString());

					Active = true;

					if (protocolHandlerResult.Code == 0) // BAD ERROR CODE
					{
						protocolHandlerResult.Code = (int)ResponseCode;
					}

					switch ((HttpStatusCode)protocolHandlerResult.Code)
					{
						case HttpStatusCode.OK:

							Logger.AppLogger.Info(StringTable.GetString853() + connectionName);

							if (protocolHandlerResult.Data != null)
							{
								LicenseCount = protocolHandlerResult.Data.LicenseCount;
							}

							terminated = true;

							break;

						// With Data present, the handler receives the server-reported
						// ConnectionName with all flags false, and the break skips the handler
						// call at the end of this case. Without Data, Errors[0] is logged when
						// Errors exists, otherwise a second notice is shown. The handler then
						// receives the requested name with its first two flags true.
						case HttpStatusCode.Unauthorized:

							AutoClosingMessageBox.Show(
								StringTable.GetString854() + connectionName
								+ StringTable.GetString843()
								+ ((int)HttpStatusCode.Unauthorized) + StringTable.GetString814(),
								StringTable.GetString855(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							if (protocolHandlerResult.Data != null)
							{
								Logger.AppLogger.Warn(
									StringTable.GetString856() + connectionName
									+ StringTable.GetString843()
									+ ((int)HttpStatusCode.Unauthorized) + StringTable.GetText014()
									+ protocolHandlerResult.Data.Message.ToString());

								BoxillaSessionExpiredHandler?.Invoke(protocolHandlerResult.Data.ConnectionName, false, false, false);

								break;
							}

							if (protocolHandlerResult.Errors != null)
							{
								Logger.AppLogger.Warn(
									StringTable.GetString856() + connectionName
									+ StringTable.GetString843()
									+ ((int)HttpStatusCode.Unauthorized) + StringTable.GetText014()
									+ protocolHandlerResult.Errors[0].ToString());
							}
							else
							{
								Logger.AppLogger.Warn(
									StringTable.GetString856() + connectionName
									+ StringTable.GetString843()
									+ ((int)HttpStatusCode.Unauthorized) + StringTable.GetString857());

								AutoClosingMessageBox.Show(
									StringTable.GetString858() + connectionName
									+ StringTable.GetString843()
									+ ((int)HttpStatusCode.Unauthorized) + StringTable.GetString814(),
									StringTable.GetString855(),
									5000,
									MessageBoxButtons.OK,
									DialogResult.None
								);
							}

							BoxillaSessionExpiredHandler?.Invoke(connectionName, true, true, false);

							break;

						// InternalServerError and unknown codes notify the owner with all flags
						// false. Data's ConnectionName is preferred when Data is present.
						case HttpStatusCode.InternalServerError:

							AutoClosingMessageBox.Show(
									StringTable.GetString842() + connectionName
									+ StringTable.GetString843()
									+ ((int)HttpStatusCode.InternalServerError) + StringTable.GetString814(),
									StringTable.GetString855(),
									5000,
									MessageBoxButtons.OK,
									DialogResult.None
								);

							if (protocolHandlerResult.Data != null)
							{
								Logger.AppLogger.Warn(
									StringTable.GetString859() + connectionName
									+ StringTable.GetString843()
									+ ((int)HttpStatusCode.InternalServerError) + StringTable.GetText014()
									+ protocolHandlerResult.Data.Message.ToString());

								BoxillaSessionExpiredHandler?.Invoke(protocolHandlerResult.Data.ConnectionName, false, false, false);

								break;
							}

							Logger.AppLogger.Warn(
									StringTable.GetString859() + connectionName
									+ StringTable.GetString843()
									+ ((int)HttpStatusCode.InternalServerError) + StringTable.GetText014()
									+ protocolHandlerResult.Errors[0].ToString());

							BoxillaSessionExpiredHandler?.Invoke(connectionName, false, false, false);

							break;

						default:

							Logger.AppLogger.Warn(
									StringTable.GetString860() + connectionName
									+ StringTable.GetString843()
									+ protocolHandlerResult.Code.ToString()
									+ StringTable.GetString861());

							BoxillaSessionExpiredHandler?.Invoke(connectionName, false, false, false);

							break;
					}
				}
				else
				{
					// No deserialized reply clears Active, stops both timers and notifies the
					// owner with the first two flags true; the decrement below still runs.
					Active = false;

					Logger.AppLogger.Warn(StringTable.GetString862() + connectionName + StringTable.GetString863());

					AutoClosingMessageBox.Show(
							StringTable.GetString862() + connectionName + StringTable.GetString864(),
							StringTable.GetString865(),
							5000,
							MessageBoxButtons.OK,
							DialogResult.None
						);

					StopConnectivityTimer();

					StopInactivityTimer();

					BoxillaSessionExpiredHandler?.Invoke(connectionName, true, true, false);
				}

				// Runs after every reply outcome, whether or not the server confirmed the
				// termination. For example, with activeLaunches at 1, it drops to 0, and both
				// timers restart if the reply left Active true. With no usable reply, Active is
				// false and the timers stay stopped.
				activeLaunches--;

				// The <= 0 test also restarts the timers after more terminates than launches have
				// been counted and the value has gone negative.
				if (Active && activeLaunches <= 0)
				{
					Start_Boxilla_Connectivity_Check_Timer();

					Start_Inactivity_Timer();
				}
			}
			catch (Exception e)
			{
				Logger.AppLogger.Error(StringTable.GetString862() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}

			return terminated;
		}

		/// <summary>
		/// Call to asynchronously terminate a launched Connection with command line parameters and de-register it at the server.
		/// </summary>
		/// <param name="instanceID"></param>
		/// <param name="connectionName"></param>
		/// <param name="connectionID"></param>
		/// <param name="skipServerCall"></param>
		/// <param name="cli_params"></param>
		/// <returns></returns>
		public async Task<bool> TerminateConnectionV2Async
		(
				Guid instanceID,
				string connectionName,
				Guid connectionID,
				bool skipServerCall,
				string cli_params
		)
		{
			bool terminated = false;

			string json_payload = StringTable.GetText005();

			try
			{
				if (skipServerCall)
				{
					return terminated;
				}

				// Same flow as TerminateConnectionAsync, with LaunchSessionInfo and cli_params
				// sent by DELETE to TerminateConnectionUriV2. Its continuation may run off the
				// caller's context.
				var client_interface = new LaunchSessionInfo
				{
					Mac = GetMacAddress(StringTable.GetText005()),
					AppId = StringTable.GetString799(),
					AppVersion = ProductInfo.Version,
					InstanceID = instanceID,
					ConnectionID = connectionID,
					HostName = GetDomainName(),
					Cli_params = cli_params,
					ConnectionName = connectionName
				};

				string encrypted_command_object_as_string = configManager.Serialize(client_interface);

				json_payload = await SendRequestAsync
				(
					HttpMethod.Delete,
					TerminateConnectionUriV2,
					encrypted_command_object_as_string,
					StageKind.CLITERMINATION
				).ConfigureAwait(false);

				ApiResponse protocolHandlerResult = configManager.Deserialize(json_payload);

				if (protocolHandlerResult != null)
				{
					Success_API_Terminate++;

					Logger.AppLogger.LogDebug(StringTable.GetString852() + Success_API_Terminate.ToString());

					Active = true;

					if (protocolHandlerResult.Code == 0) // BAD ERROR CODE
					{
						protocolHandlerResult.Code = (int)ResponseCode;
					}

					switch ((HttpStatusCode)protocolHandlerResult.Code)
					{
						case HttpStatusCode.OK:

							Logger.AppLogger.Info(StringTable.GetString853() + connectionName);

							if (protocolHandlerResult.Data != null)
							{
								LicenseCount = protocolHandlerResult.Data.LicenseCount;
							}

							terminated = true;

							break;

						case HttpStatusCode.Unauthorized:

							AutoClosingMessageBox.Show(
								StringTable.GetString854() + connectionName
								+ StringTable.GetString843()
								+ ((int)HttpStatusCode.Unauthorized) + StringTable.GetString814(),
								StringTable.GetString855(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							if (protocolHandlerResult.Data != null)
							{
								Logger.AppLogger.Warn(
										StringTable.GetString856() + connectionName
										+ StringTable.GetString843()
										+ ((int)HttpStatusCode.Unauthorized) + StringTable.GetText014()
										+ protocolHandlerResult.Data.Message.ToString());

								BoxillaSessionExpiredHandler?.Invoke(protocolHandlerResult.Data.ConnectionName, false, false, false);

								break;
							}

							// Without Data, Errors[0] is read directly and the owner is notified
							// with all flags false. If Errors is null, the exception is caught
							// below, which skips both the owner notification and the
							// activeLaunches decrement.
							Logger.AppLogger.Warn(
									StringTable.GetString856() + connectionName
									+ StringTable.GetString843()
									+ ((int)HttpStatusCode.Unauthorized) + StringTable.GetText014()
									+ protocolHandlerResult.Errors[0].ToString());

							BoxillaSessionExpiredHandler?.Invoke(connectionName, false, false, false);

							break;

						case HttpStatusCode.InternalServerError:

							AutoClosingMessageBox.Show(
								StringTable.GetString842() + connectionName
								+ StringTable.GetString843()
								+ ((int)HttpStatusCode.InternalServerError) + StringTable.GetString814(),
								StringTable.GetString855(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							if (protocolHandlerResult.Data != null)
							{
								Logger.AppLogger.Warn(
									StringTable.GetString859() + connectionName
									+ StringTable.GetString843()
									+ ((int)HttpStatusCode.InternalServerError) + StringTable.GetText014()
									+ protocolHandlerResult.Data.Message.ToString());

								BoxillaSessionExpiredHandler?.Invoke(protocolHandlerResult.Data.ConnectionName, false, false, false);

								break;
							}

							Logger.AppLogger.Warn(
									StringTable.GetString859() + connectionName
									+ StringTable.GetString843()
									+ ((int)HttpStatusCode.InternalServerError) + StringTable.GetText014()
									+ protocolHandlerResult.Errors[0].ToString());

							BoxillaSessionExpiredHandler?.Invoke(connectionName, false, false, false);

							break;

						default:

							Logger.AppLogger.Warn(
									StringTable.GetString860() + connectionName
									+ StringTable.GetString843()
									+ protocolHandlerResult.Code.ToString()
									+ StringTable.GetString861());

							BoxillaSessionExpiredHandler?.Invoke(connectionName, false, false, false);

							break;
					}
				}
				else
				{
					Active = false;

					Logger.AppLogger.Warn(StringTable.GetString862() + connectionName + StringTable.GetString863());

					AutoClosingMessageBox.Show(
							StringTable.GetString862() + connectionName + StringTable.GetString864(),
								StringTable.GetString865(), 5000, MessageBoxButtons.OK, DialogResult.None);

					StopConnectivityTimer();

					StopInactivityTimer();

					BoxillaSessionExpiredHandler?.Invoke(connectionName, true, true, false);
				}

				activeLaunches--;

				if (Active && activeLaunches <= 0)
				{
					Start_Boxilla_Connectivity_Check_Timer();

					Start_Inactivity_Timer();
				}
			}
			catch (Exception e)
			{
				Logger.AppLogger.Error(StringTable.GetString862() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}

			return terminated;
		}

		#endregion ServiceManager - Boxilla Server Internal Messaging

		#region CONNECTIVITY TEST METHODS

		/// <summary>
		/// Test connectivity to Boxilla Server's API.
		/// </summary>
		/// <param name="instanceID"></param>
		/// <param name="attempts"></param>
		/// <param name="restartTimer"></param>
		/// <returns></returns>
		public async Task<bool> ConnectivityCheckAsync
		(
		   Guid instanceID,
		   int attempts,
		   bool restartTimer = false
		)
		{
			bool reachable = false;

			string json_payload = StringTable.GetText005();

			try
			{
				// restartTimer resets the connectivity timer, or starts it when it has been
				// disposed, before the request. The next periodic callback then comes a full two
				// minutes after this check.
				if (restartTimer)
				{
					Reset_Boxilla_Connectivity_Check_Timer();
				}

				var client_interface = new HostSessionInfo
				{
					Mac = GetMacAddress(StringTable.GetText005()),
					AppID = StringTable.GetString799(),
					AppVersion = ProductInfo.Version,
					InstanceID = instanceID,
					HostName = GetDomainName()
				};

				string encrypted_command_object_as_string = configManager.Serialize(client_interface);

				json_payload = await SendRequestAsync(
					HttpMethod.Post,
					ConnectivityCheckUri,
					encrypted_command_object_as_string,
					StageKind.CONNECTIVITY_CHECK).ConfigureAwait(false);

				ApiResponse connectivityResult = configManager.Deserialize(json_payload);

				if (connectivityResult != null)
				{
					// Counted for any deserialized reply. Active is set true first and then
					// cleared again by every non-OK branch.
					Success_Port_Connectivity++;

					Logger.AppLogger.LogDebug(StringTable.GetString874() + Success_Port_Connectivity.ToString());

					Active = true;

					if (connectivityResult.Code == 0) // BAD ERROR CODE
					{
						connectivityResult.Code = (int)ResponseCode;
					}

					switch ((HttpStatusCode)connectivityResult.Code)
					{
						// Only OK makes the server reachable; it also refreshes LicenseCount when
						// Data is present.
						case HttpStatusCode.OK:

							reachable = true;

							Logger.AppLogger.Info(StringTable.GetString875());

							if (connectivityResult.Data != null)
							{
								LicenseCount = connectivityResult.Data.LicenseCount;
							}

							break;

						case HttpStatusCode.Forbidden:

							reachable = false;

							Logger.AppLogger.Warn(StringTable.GetString876() + ((int)HttpStatusCode.Forbidden) + StringTable.GetString814());

							Active = false;

							Failure_Port_Connectivity++;

							break;

						case HttpStatusCode.InternalServerError:

							reachable = false;

							Failure_Port_Connectivity++;

							if (connectivityResult.Data != null)
							{
								Logger.AppLogger.Warn(StringTable.GetString877() + ((int)HttpStatusCode.InternalServerError) + StringTable.GetText014() + connectivityResult.Data.Message.ToString());
							}
							else
							{
								Logger.AppLogger.Warn(StringTable.GetString877() + ((int)HttpStatusCode.InternalServerError) + StringTable.GetText014() + connectivityResult.Errors[0].ToString());
							}

							Active = false;

							break;

						default:

							reachable = false;

							Logger.AppLogger.Warn(StringTable.GetString878() + connectivityResult.Code.ToString() + StringTable.GetString814());

							Active = false;

							Failure_Port_Connectivity++;

							break;
					}
				}
				else
				{
					// No deserialized reply counts as a connectivity failure and clears Active.
					// Unlike the session calls, it stops no timers and does not notify the owner.
					reachable = false;

					Logger.AppLogger.Warn(StringTable.GetString879());

					Active = false;

					Failure_Port_Connectivity++;
				}
			}
			catch (Exception e)
			{
				// An exception returns false but leaves Active unchanged.
				reachable = false;

				Logger.AppLogger.Error(StringTable.GetString880() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}

			return reachable;
		}

		#endregion CONNECTIVITY TEST METHODS

		#region TIDY-UP METHODS

		/// <summary>
		/// Used to reset interface and background variables after successfully signing out and ending connections.
		/// </summary>
		public
			void ResetSession()
		{
			// Clears the list, the license count and four flags, but leaves LogInSuccessful,
			// LogOutSuccessful, the static token, the endpoint URIs and both timers as they are.
			Connections.Clear();

			Active = false;
			VerifiedCredentials = false;
			RemoteAccess = false;
			Configured = false;
			LicenseCount = 0;

			Logger.AppLogger.LogDebug(StringTable.GetText117());
		}

		/// <summary>
		/// Stop both timers while the session is paused.
		/// </summary>
		public
			void Pause()
		{
			// Both Stop methods dispose their timers, so Resume rebuilds them through the Start
			// methods.
			StopConnectivityTimer();

			StopInactivityTimer();
		}

		/// <summary>
		/// Start the timers again after a pause.
		/// </summary>
		public
			void Resume()
		{
			// The connectivity timer always restarts. The inactivity timer restarts only while
			// LogInSuccessful is true, which LogOut clears.
			Start_Boxilla_Connectivity_Check_Timer();

			if (LogInSuccessful)
			{
				Start_Inactivity_Timer();
			}
		}

		/// <summary>
		/// End the signed-in state locally after the session has expired or been closed.
		/// </summary>
		public
			void LogOut()
		{
			// Purely local: the timers stop and LogInSuccessful is cleared without contacting the
			// server, so a later Resume starts only the connectivity timer.
			Pause();

			LogInSuccessful = false;
		}

		#endregion TIDY-UP METHODS

		#region HTTP SYNCHRONISATION METHODS

		/// <summary>
		/// Query the server for the status of a Connection.
		/// </summary>
		public async Task<ConnectionData> StatusConnectionAsync
		(
				Guid instanceID,
				string connectionName
		)
		{
			ConnectionData status = null;

			string json_payload = StringTable.GetText005();

			try
			{
				var client_interface = new ClientSessionInfo
				{
					Mac = GetMacAddress(StringTable.GetText005()),
					AppId = StringTable.GetString799(),
					AppVersion = ProductInfo.Version,
					InstanceID = instanceID,
					HostName = GetDomainName(),
					ConnectionName = connectionName
				};

				string encrypted_command_object_as_string = configManager.Serialize(client_interface);

				// The connection name is added as a query parameter under the table key.
				// ParseQueryString keeps any query already on the URI, and its ToString
				// URL-encodes the value.
				var builder = new UriBuilder(StatusConnectionUriV2);

				var query = HttpUtility.ParseQueryString(builder.Query);

				query[StringTable.GetString891()] = connectionName;

				builder.Query = query.ToString();

				// Sent with GET. BuildRequest attaches the serialized body only when the method
				// name differs from its table text, so whether this payload is sent depends on
				// that text.
				json_payload = await SendRequestAsync(
					HttpMethod.Get,
					builder.Uri,
					encrypted_command_object_as_string,
					StageKind.CLIFACTSQUERY
				).ConfigureAwait(false);

				ApiResponse statusResult = configManager.Deserialize(json_payload);

				if (statusResult != null)
				{
					Logger.AppLogger.Info(StringTable.GetString836() + statusResult?.ToString());

					if (statusResult.Code == 0) // BAD ERROR CODE
					{
						statusResult.Code = (int)ResponseCode;
					}

					switch ((HttpStatusCode)statusResult.Code)
					{
						case HttpStatusCode.OK:

							Logger.AppLogger.Info(StringTable.GetString892() + connectionName);

							Logger.AppLogger.Info(json_payload);

							// Returns Data from an OK reply, which may itself be null; every other
							// outcome returns null. Unlike the launch and connectivity calls, a
							// reply here never sets Active true.
							status = statusResult.Data;

							break;

						case HttpStatusCode.Forbidden:

							AutoClosingMessageBox.Show(
								StringTable.GetString838() + connectionName
								+ StringTable.GetText283() + statusResult.Data?.Message.ToString(),
								StringTable.GetString840(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							if (statusResult.Data != null)
							{
								Logger.AppLogger.Warn(
									StringTable.GetString841() + connectionName +
									StringTable.GetText028() + statusResult.Data.Message.ToString());
							}
							else
							{
								Logger.AppLogger.Warn(
									StringTable.GetString841() + connectionName +
									StringTable.GetText028() + statusResult.Errors[0].ToString());
							}

							// Refusals count as activity and restart the inactivity timer if it is
							// running.
							Reset_Inactivity_Timer();

							break;

						case HttpStatusCode.InternalServerError:

							AutoClosingMessageBox.Show(
								StringTable.GetString842() + connectionName
								+ StringTable.GetString843()
								+ ((int)HttpStatusCode.InternalServerError)
								+ StringTable.GetString814(),
								StringTable.GetString844(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							if (statusResult.Data != null)
							{
								Logger.AppLogger.Warn(
									StringTable.GetString845() + connectionName +
									StringTable.GetString843()
									+ ((int)HttpStatusCode.InternalServerError) + StringTable.GetText014()
									+ statusResult.Data.Message.ToString());
							}
							else
							{
								Logger.AppLogger.Warn(
									StringTable.GetString845() + connectionName +
									StringTable.GetString843()
									+ ((int)HttpStatusCode.InternalServerError) + StringTable.GetText014()
									+ statusResult.Errors[0].ToString());
							}

							Reset_Inactivity_Timer();

							break;

						default:

							AutoClosingMessageBox.Show(
								StringTable.GetString846() + connectionName
								+ StringTable.GetString843()
								+ statusResult.Code.ToString()
								+ StringTable.GetString847(),
								StringTable.GetString848(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);

							Logger.AppLogger.Warn(
								StringTable.GetString846() + connectionName
								+ StringTable.GetString843()
								+ statusResult.Code.ToString()
								+ StringTable.GetString849());

							Reset_Inactivity_Timer();

							break;
					}
				}
				else
				{
					// No deserialized reply is handled like a lost session: Active is cleared,
					// both timers stop, and the owner is notified with the connection name.
					Active = false;

					Logger.AppLogger.Info(StringTable.GetString820() + client.BaseAddress?.ToString() +
									 StringTable.GetString893());
					Logger.AppLogger.Warn(StringTable.GetString851() + client.BaseAddress?.ToString() +
									 StringTable.GetString821());

					StopConnectivityTimer();

					StopInactivityTimer();

					BoxillaSessionExpiredHandler?.Invoke(connectionName, true, true, false);
				}
			}
			catch (Exception e)
			{
				Logger.AppLogger.Error(StringTable.GetString846() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);

				ProvideInfoForExceptions(e);
			}

			return status;
		}

		#endregion HTTP SYNCHRONISATION METHODS

		#region GENERAL METHODS

		/// <summary>
		///  Helper method to return a string unique to this computer (likely to be consistent).
		/// </summary>
		/// <returns></returns>
		public static
			string GetMacAddress(string instanceID = "")
		{
			// Picks the MAC address of the busiest active adapter. It scans interfaces that are up
			// and not loopback, ignores address strings shorter than 12 characters, and maps each
			// remaining address to its bytes sent plus bytes received.
			Dictionary<string, long> macTrafficDictionary = new Dictionary<string, long>();

			string macAddress = string.Empty;

			bool physicalAddressFound = false;

			foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
			{
				if (nic.OperationalStatus == OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
				{
					macAddress = nic.GetPhysicalAddress().ToString();

					if (!String.IsNullOrEmpty(macAddress) && macAddress.Length >= 12) //Disregarding the short or empty addresses setup by VPN, Virtual Adapters etc.
					{
						// Indexer assignment means an address seen on two interfaces keeps the
						// later interface's traffic, instead of throwing on a duplicate key.
						macTrafficDictionary[macAddress] = nic.GetIPStatistics().BytesSent + nic.GetIPStatistics().BytesReceived;
					}

					// Set for any up, non-loopback interface, even one whose address was too short
					// to record, so the warning below appears only when no such interface exists
					// at all.
					physicalAddressFound = true;
				}
			}

			if (!physicalAddressFound)
			{
				AutoClosingMessageBox.Show(
					StringTable.GetText118(),
					StringTable.GetText119(),
					5000,
					MessageBoxButtons.OK,
					DialogResult.None
				);
			}

			// A strict greater-than test starting from zero means an adapter with no traffic is
			// never chosen, and ties keep the first entry enumerated. For example, A at 500 bytes
			// and B at 1200 bytes gives B. If every recorded adapter shows 0 bytes, the table
			// default is returned.
			long highestTraffic = 0;

			var mac = StringTable.GetText005();

			foreach (KeyValuePair<string, long> mactraffic in macTrafficDictionary)
			{
				if (mactraffic.Value > highestTraffic)
				{
					mac = mactraffic.Key;
					highestTraffic = mactraffic.Value;
				}
			}

			return mac;
		}

		/// <summary>
		/// Return the user's domain or workgroup if set.
		/// </summary>
		/// <returns></returns>
		public static
			string GetDomainName()
		{
			// Environment.UserDomainName is the domain of the user running the process; every
			// request body sends it as the host name.
			return Environment.UserDomainName;
		}

		/// <summary>
		/// Send a request to the Boxilla Server and return the response body.
		/// A request that times out is retried until three attempts have been made.
		/// </summary>
		/// <param name="method"></param>
		/// <param name="uri"></param>
		/// <param name="encrypted_command_object_as_string"></param>
		/// <param name="stage"></param>
		/// <param name="retryCount"></param>
		/// <returns></returns>
		public async static Task<string> SendRequestAsync(
			HttpMethod method,
			Uri uri,
			string encrypted_command_object_as_string,
			StageKind stage,
			int retryCount = 0
		)
		{
			// Static and shared by every call. It depends on the static client built in
			// Connect_and_SignIn; before that client exists, the send throws
			// NullReferenceException, which the general catch logs, and the table default is
			// returned.
			bool responseFailed = false;

			var sw = new Stopwatch();

			string jsonPayload = StringTable.GetText005();

			HttpRequestMessage httprm = null;

			HttpResponseMessage response = null;

			try
			{
				httprm = BuildRequest(method, uri, encrypted_command_object_as_string);

				sw.Start();

				// ConfigureAwait(false) lets the continuation, including counting and logging, run
				// on any thread.
				response = await client.SendAsync(httprm).ConfigureAwait(false);

				sw.Stop();

				// The body is read for every status, not only OK, so callers deserialize error
				// replies and branch on their Code.
				jsonPayload = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

				Logger.AppLogger.LogDebug(StringTable.GetString881() + sw.Elapsed.ToString());

				// A non-OK status only marks the stage as failed in the usage counters; the body
				// is still returned.
				if (!CheckForZombifyingHTTPProblem(response, uri))
				{
					Logger.AppLogger.Error(StringTable.GetString882());

					responseFailed = true;
				}

				ProcessHttpResponseMessage(stage, responseFailed);
			}
			catch (OperationCanceledException e)
			{
				sw.Stop();

				// HttpClient reports its eight-second timeout as an OperationCanceledException, so
				// this is the retry path. retryCount counts attempts made: the first timeout makes
				// it 1, and the request is retried while it stays below 3. For example, three
				// timeouts in a row run the request three times and return the table default.
				retryCount++;

				Logger.AppLogger.LogDebug(StringTable.GetString883() + sw.Elapsed.ToString());

				Logger.AppLogger.Error(StringTable.GetString884() + e.Source);

				// Binds to the OperationCanceledException overload, which logs the inner
				// exceptions the same way.
				ProvideInfoForExceptions(e);

				if (retryCount < 3)
				{
					AutoClosingMessageBox.Show(
						StringTable.GetString885() + retryCount.ToString() + StringTable.StringAt569(),
						StringTable.GetString886(),
						5000,
						MessageBoxButtons.OK,
						DialogResult.None
					);

					Logger.AppLogger.LogDebug(StringTable.GetString887() + retryCount.ToString() + StringTable.StringAt569());

					// The retry receives the incremented count, and its payload replaces this
					// attempt's result. Each retry also shows a 5000 ms notice with the attempt
					// number.
					jsonPayload = await SendRequestAsync(method, uri, encrypted_command_object_as_string, stage, retryCount);
				}
				else
				{
					Logger.AppLogger.LogDebug(StringTable.GetString888() + retryCount.ToString() + StringTable.StringAt569());
				}
			}
			catch (Exception e)
			{
				// Any other failure, such as a missing client, a refused connection or a rejected
				// certificate, is not retried and returns the table default.
				sw.Stop();

				Logger.AppLogger.LogDebug(StringTable.GetString883() + sw.Elapsed.ToString());
				Logger.AppLogger.Error(StringTable.GetString884() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}

			return jsonPayload;
		}

		/// <summary>
		/// Build the request message with content and authorization headers for the passed endpoint.
		/// </summary>
		/// <param name="method"></param>
		/// <param name="uri"></param>
		/// <param name="encrypted_command_object_as_string"></param>
		/// <returns></returns>
		private
			static
			HttpRequestMessage BuildRequest(HttpMethod method, Uri uri, string encrypted_command_object_as_string)
		{
			HttpRequestMessage httprm = null;

			try
			{
				// The content is built for every request, with UTF-8 encoding and the table media
				// type. Its Content-Type header is then replaced with a plain media type value
				// that has no charset parameter.
				var content = new StringContent(encrypted_command_object_as_string.ToString(), System.Text.Encoding.UTF8, StringTable.GetText120());

				content.Headers.ContentType = new MediaTypeHeaderValue(StringTable.GetText120());

				// A method whose name equals the table text gets a request without a body; every
				// other method carries the payload.
				if (method.Method.Equals(StringTable.GetText121()))
				{
					httprm = new HttpRequestMessage
					{
						Method = method,
						RequestUri = uri
					};
				}
				else
				{
					httprm = new HttpRequestMessage
					{
						Content = content,
						Method = method,
						RequestUri = uri
					};
				}

				// Authorization depends on substrings of the request URI, tested in order. The
				// first two matching texts send no Authorization header, the third sends a fixed
				// Base64-encoded table value, and every other URI sends the token prefix plus the
				// static JWT. Because Contains is used, the earliest test wins when a URI holds
				// more than one of these texts.
				if (uri.ToString().Contains(StringTable.GetText122()))
				{
					// No authorization header for this endpoint.
				}
				else if (uri.ToString().Contains(StringTable.GetText123()))
				{
					// No authorization header for this endpoint.
				}
				else if (uri.ToString().Contains(StringTable.GetText020()))
				{
					var encodedString = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(StringTable.GetText124()));

					httprm.Headers.TryAddWithoutValidation(StringTable.GetText125(), StringTable.GetText126() + encodedString);
				}
				else
				{
					// Load security token for authentication with Boxilla Server.
					httprm.Headers.TryAddWithoutValidation(StringTable.GetText125(), StringTable.GetText127() + JWT);
				}

				// An extra header with the table media type is added to every request.
				// TryAddWithoutValidation skips header-format checks, so an unusual value does not
				// throw.
				httprm.Headers.TryAddWithoutValidation(StringTable.GetText128(), StringTable.GetText120());

				Logger.AppLogger.LogDebug(StringTable.GetText129() + httprm.Method + " " + httprm.RequestUri);
			}
			catch (Exception e)
			{
				Logger.AppLogger.Error(StringTable.GetText130() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}

			// If building fails, the partly built message or null is returned, and the send then
			// fails inside the general catch of SendRequestAsync.
			return httprm;
		}

		/// <summary>
		/// Record the response code and log details of the response. Returns true for an OK response.
		/// </summary>
		/// <param name="response"></param>
		/// <param name="uri"></param>
		/// <returns></returns>
		private
			static
			bool CheckForZombifyingHTTPProblem(HttpResponseMessage response, Uri uri)
		{
			bool responseOk = false;

			try
			{
				Logger.AppLogger.LogDebug(StringTable.GetText094());

				// Logs the request's ServicePoint before the response is inspected, comparing it
				// with the one recorded at configure time.
				LogServicePoint(ServicePointManager.FindServicePoint(uri));

				if (response != null)
				{
					Logger.AppLogger.LogDebug(StringTable.GetText131());

					// Every non-null response updates the static ResponseCode, which callers use
					// when a reply body carries Code 0. A null response leaves it unchanged and
					// returns false.
					ResponseCode = response.StatusCode;

					Logger.AppLogger.LogDebug(StringTable.GetText132() + ((int)ResponseCode).ToString());

					if (ResponseCode == HttpStatusCode.OK)
					{
						responseOk = true;

						// A mismatch between the requested URI and
						// response.RequestMessage.RequestUri is only logged; the response still
						// counts as OK.
						if (ValidateUriAndEndpoint(uri, response.RequestMessage.RequestUri))
						{
							Logger.AppLogger.LogDebug(StringTable.GetText133() + response.RequestMessage.Method + " " + response.RequestMessage.RequestUri);
						}
						else
						{
							Logger.AppLogger.Error(StringTable.GetText134());

							Logger.AppLogger.LogDebug(StringTable.GetText135() + uri?.ToString());

							Logger.AppLogger.LogDebug(StringTable.GetText136() + response.RequestMessage.Method + " " + response.RequestMessage.RequestUri);
						}

						// Reads the first value of a table-named response header; a missing header
						// yields the table default. An exact match with one table text, or a
						// prefix match with another, shows a 5000 ms notice; neither changes the
						// return value.
						string token = GetToken(response.Headers);

						Logger.AppLogger.LogDebug(StringTable.GetText137() + token);

						if (token.Equals(StringTable.GetText138()))
						{
							AutoClosingMessageBox.Show(
								StringTable.GetText139(),
								StringTable.GetText140(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);
						}

						if (token.StartsWith(StringTable.GetText141()))
						{
							AutoClosingMessageBox.Show(
								StringTable.GetText142(),
								StringTable.GetText140(),
								5000,
								MessageBoxButtons.OK,
								DialogResult.None
							);
						}
					}
					else if (ResponseCode != HttpStatusCode.Unauthorized)
					{
						Logger.AppLogger.LogDebug(response.ReasonPhrase);
					}
				}
			}
			catch (Exception e)
			{
				Logger.AppLogger.Error(StringTable.GetText130() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}

			return responseOk;
		}

		/// <summary>
		/// Uses Uri's equality operator, which compares the two URIs by value rather than by
		/// reference; two nulls also count as equal.
		/// </summary>
		private
			static
			bool ValidateUriAndEndpoint(Uri expected, Uri actual)
		{
			if (expected == actual)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns the first value of the table-named header, or the table default when the header
		/// is absent. TryGetValues avoids an exception for a missing header.
		/// </summary>
		private
			static string
			GetToken(HttpResponseHeaders headers)
		{
			string token = StringTable.GetText005();

			try
			{
				IEnumerable<string> theHeader;
				if (headers.TryGetValues(StringTable.GetText143(), out theHeader))
				{
					token = theHeader.First();
				}
			}
			catch (Exception e)
			{
				Logger.AppLogger.Error(StringTable.GetText144() + e.Source);
				Logger.AppLogger.LogDebug(e.StackTrace);
				Logger.AppLogger.LogDebug(e.Message);
				ProvideInfoForExceptions(e);
			}

			return token;
		}

		/// <summary>
		/// Log details of the service point used for a request.
		/// </summary>
		/// <param name="sp"></param>
		private
			static
			void LogServicePoint(ServicePoint sp)
		{
			int hashCode = sp.GetHashCode();

			Logger.AppLogger.LogDebug(StringTable.GetText145() + hashCode.ToString());
			Logger.AppLogger.LogDebug(StringTable.GetText146() + sp.MaxIdleTime.ToString());
			Logger.AppLogger.LogDebug(StringTable.GetText147() + sp.IdleSince.ToString());

			// Equal hashes log that this request uses the same ServicePoint object that
			// LogHttpClient found when the client was configured.
			if (ServicePointHashCode == hashCode)
			{
				Logger.AppLogger.LogDebug(StringTable.GetText148());
			}
			else
			{
				Logger.AppLogger.LogDebug(StringTable.GetText149());
			}

			Logger.AppLogger.LogDebug(StringTable.GetText150() + sp.ConnectionName);
			Logger.AppLogger.LogDebug(StringTable.GetText151() + sp.Address?.ToString());
			Logger.AppLogger.LogDebug(StringTable.GetText152() + sp.ProtocolVersion?.ToString());

			X509Certificate certificate = sp.Certificate;

			Logger.AppLogger.LogDebug(StringTable.GetText153());

			// Certificate details are logged only after a TLS connection through this ServicePoint
			// has supplied one.
			if (certificate != null)
			{
				Logger.AppLogger.LogDebug(StringTable.GetText043() + certificate.Issuer.ToString());
				Logger.AppLogger.LogDebug(StringTable.GetText044() + certificate.Subject.ToString());
				Logger.AppLogger.LogDebug(StringTable.GetText045() + certificate.GetEffectiveDateString());
				Logger.AppLogger.LogDebug(StringTable.GetText046() + certificate.GetExpirationDateString());
				Logger.AppLogger.LogDebug(StringTable.GetText047() + certificate.GetCertHashString());
			}
		}

		private
			static
			void ProcessHttpResponseMessage(StageKind stage, bool responseFailed = false)
		{
			// Maps each stage to its Completed or Failure counter; responseFailed is true for any
			// non-OK status. The login, logout and status stages fall to default and are not
			// counted.
			switch (stage)
			{
				case StageKind.CLILAUNCH:

					if (responseFailed)
					{
						Failure_API_Launch++;

						Logger.AppLogger.LogDebug(StringTable.GetText154() + Failure_API_Launch.ToString());
					}
					else
					{
						Completed_API_Launch++;

						Logger.AppLogger.LogDebug(StringTable.GetText155() + Completed_API_Launch.ToString());
					}

					break;

				case StageKind.CLITERMINATION:

					if (responseFailed)
					{
						Failure_API_Terminate++;

						Logger.AppLogger.LogDebug(StringTable.GetText156() + Failure_API_Terminate.ToString());
					}
					else
					{
						Completed_API_Terminate++;

						Logger.AppLogger.LogDebug(StringTable.GetText157() + Completed_API_Terminate.ToString());
					}

					break;

				case StageKind.CLIHEARTBEAT:

					if (responseFailed)
					{
						Failure_Heartbeat++;

						Logger.AppLogger.LogDebug(StringTable.GetText158() + Failure_Heartbeat.ToString());
					}
					else
					{
						Completed_Heartbeat++;

						Logger.AppLogger.LogDebug(StringTable.GetText159() + Completed_Heartbeat.ToString());
					}

					break;

				case StageKind.CONNECTIVITY_CHECK:

					if (responseFailed)
					{
						Failure_Port_Connectivity++;

						Logger.AppLogger.LogDebug(StringTable.GetText160() + Failure_Port_Connectivity.ToString());
					}
					else
					{
						Completed_Port_Connectivity++;

						Logger.AppLogger.LogDebug(StringTable.GetText161() + Completed_Port_Connectivity.ToString());
					}

					break;

				default:
					break;
			}
		}

		private static void ProvideInfoForExceptions(Exception e)
		{
			// Walks the InnerException chain recursively, logging each inner message; callers log
			// the top exception's own message.
			if (e.InnerException != null)
			{
				Logger.AppLogger.LogDebug(StringTable.GetText162() + e.InnerException.Message);

				ProvideInfoForExceptions(e.InnerException);
			}
		}

		/// <summary>
		/// Chosen for OperationCanceledException arguments. Its recursive call passes an
		/// Exception-typed inner exception, so the walk continues in the general overload.
		/// </summary>
		private static void ProvideInfoForExceptions(OperationCanceledException e)
		{
			if (e.InnerException != null)
			{
				Logger.AppLogger.LogDebug(StringTable.GetText162() + e.InnerException.Message);

				ProvideInfoForExceptions(e.InnerException);
			}
		}

		#endregion GENERAL METHODS
	}
}
