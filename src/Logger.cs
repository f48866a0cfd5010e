namespace App.Connections
{
    using log4net;
    using log4net.Appender;
    using log4net.Layout;
    using Localization;
    using System;
    using System.Text;
    using System.Threading;
    using log4net.Core;
    using log4net.Repository.Hierarchy;

    /// <summary>
    /// Also acts as an appender: ConfigureFileAppender adds it to the root next to the file
    /// appender, so it receives every event.
    /// </summary>
    public class Logger : IAppender
    {
        /// <summary>
        /// volatile keeps the double-checked lock in AppLogger from publishing a partly constructed
        /// instance.
        /// </summary>
        private static volatile Logger logger;
        private RollingFileAppender appender;
        public static ILog Log = null;
        private static object SyncLocker = new object();
        private object thisLock = new object();
        private static Mutex mutex = new Mutex();
        public string Name { get; set; }

        private Logger()
        {
            // Log is static, so the logger name and ILog are set once per process.
            if (Log == null)
            {
                Name = StringTable.GetText270();
                Log = LogManager.GetLogger(Name);
            }
        }

        /// <summary>
        /// Ensures the logger object never gets created more than once
        /// </summary>
        public static Logger AppLogger
        {
            get
            {
                if (logger == null)
                {
                    lock (SyncLocker)
                    {
                        if (logger == null)
                        {
                            logger = new Logger();
                        }
                    }
                }

                return logger;
            }
        }
        /// <summary>
        /// Log Fatal level error to file, if the appender
        /// to the relevant file is set.
        /// </summary>
        public void Fatal(object message)
        {
            lock (thisLock)
            {
                Log.Fatal(message);
            }
        }
        /// <summary>
        /// Log Fatal level error to file, if the appender
        /// to the relevant file is set.
        /// </summary>
        public void Fatal(object message, System.Exception exception)
        {
            lock (thisLock)
            {
                Log.Fatal(message, exception);
            }
        }
        /// <summary>
        /// Log Error level error to file, if the appender
        /// to the relevant file is set.
        /// </summary>
        public void Error(object message)
        {
            lock (thisLock)
            {
                Log.Error(message);
            }
        }
        /// <summary>
        /// Log Error level error to file, if the appender
        /// to the relevant file is set.
        /// </summary>
        public void Error(object message, System.Exception exception)
        {
            lock (thisLock)
            {
                Log.Error(message, exception);
            }
        }
        /// <summary>
        /// Log Debug level error to file, if the appender
        /// to the relevant file is set.
        /// </summary>
        public void LogDebug(object message)
        {
            // A new salt is generated for every entry, outside the lock. message must be a string,
            // because any other type fails the cast below.
            string key = StringTable.GetText271();
            string salt = CredentialProtector.GenerateRandomHex();
            lock (thisLock)
            {
                Log.Debug(CredentialProtector.EncryptText((string)message, key, salt));
            }
        }
        /// <summary>
        /// Log Info level error to file, if the appender
        /// to the relevant file is set.
        /// </summary>
        public void Info(object message)
        {
            lock (thisLock)
            {
                Log.Info(message);
            }
        }
        /// <summary>
        /// Log Warning level error to file, if the appender
        /// to the relevant file is set.
        /// </summary>
        public void Warn(object message)
        {
            lock (thisLock)
            {
                Log.Warn(message);
            }
        }
        /// <summary>
        /// Log error, if severity higher is than informational
        /// </summary>
        public void DoAppend(LoggingEvent log)
        {
            // Only Info and higher levels are handled here.
            if (log.Level.CompareTo(Level.Info) >= 0)
            {
                StringBuilder errString = new StringBuilder();
                errString.Append(string.Format(StringTable.GetText272(), DateTime.Now.ToString()));
                errString.Append(log.MessageObject);
                errString.Append(Environment.NewLine);
            }
        }
        /// <summary>
        /// Configure Log4Net Appender
        /// </summary>
        public void ConfigureFileAppender()
        {
            // This gives MaxSizeRollBackups = 9, so at most the live file plus 9 backups are kept,
            // 10 files in total.
            var maxLogFiles = 10;
            var log4NetLogLogLevel = Level.Info;
            var size = StringTable.GetText273();
            var hierarchy = (Hierarchy)LogManager.GetRepository();
            var layout = new PatternLayout();
            layout.ConversionPattern = StringTable.GetText274();
            layout.ActivateOptions();
            appender = new RollingFileAppender();
            appender.AppendToFile = true;
            // No separator is inserted, so the appended text has to supply it.
            appender.File = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + StringTable.GetText275();
            appender.Name = this.Name;
            appender.Layout = layout;
            // Setting the log level
            if (log4NetLogLogLevel == Level.All)
            {
                appender.Threshold = Level.All;
            }
            else if (log4NetLogLogLevel == Level.Debug)
            {
                appender.Threshold = Level.Debug;
            }
            else if (log4NetLogLogLevel == Level.Info)
            {
                appender.Threshold = Level.Info;
            }
            else if (log4NetLogLogLevel == Level.Warn)
            {
                appender.Threshold = Level.Warn;
            }
            else if (log4NetLogLogLevel == Level.Error)
            {
                appender.Threshold = Level.Error;
            }
            else if (log4NetLogLogLevel == Level.Fatal)
            {
                appender.Threshold = Level.Fatal;
            }
            else if (log4NetLogLogLevel == Level.Off)
            {
                appender.Threshold = Level.Off;
            }

            // Call this method once. Each call adds another file appender and another copy of this
            // logger to the root.
            appender.MaxSizeRollBackups = maxLogFiles - 1;
            appender.MaximumFileSize = size;
            appender.RollingStyle = RollingFileAppender.RollingMode.Size;
            // Backup numbers go before the extension, and writing always continues in the same
            // file name.
            appender.PreserveLogFileNameExtension = true;
            appender.StaticLogFileName = true;
            // Must run after all properties are set and before the appender is attached.
            appender.ActivateOptions();
            hierarchy.Root.AddAppender(appender);
            hierarchy.Root.AddAppender(this);
            // The root passes everything down to Trace. Filtering is left to the appender
            // threshold of Info, so Debug entries never reach the file.
            hierarchy.Root.Level = Level.Trace;
            // Marks the repository as configured in code.
            hierarchy.Configured = true;
        }

        public void Close()
        {
        }
    }
}
