namespace Drarotor.RetailService.Maui
{
    /// <summary>
    /// Each category gets its own logger. Nothing is held open between writes, so Dispose has
    /// nothing to release.
    /// </summary>
    public class CustomLoggerProvider : ILoggerProvider
    {
        /// <summary>
        /// Creates a new <see cref="ILogger"/> instance.
        /// </summary>
        /// <param name="categoryName">The category name for messages produced by the logger.</param>
        /// <returns>The instance of <see cref="ILogger"/> that was created.</returns>
        public ILogger CreateLogger(string categoryName) => new CustomLogger(categoryName);

        /// <inheritdoc />
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Writes every message, at any level, to one file per local day in the app data directory. The
    /// file is opened and closed for each line.
    /// </summary>
    public class CustomLogger : ILogger
    {
        /// <summary>
        /// The log file extension including the "." separator.
        /// </summary>
        private const string LogFileExtension = ".txt";

        /// <summary>
        /// The log file name prefix.
        /// </summary>
        private const string LogFileName = "logs_dev_";

        /// <summary>
        /// The date time format used in the log file name.
        /// </summary>
        private const string DateTimeFormat = "MM-dd-yy";

        /// <summary>
        /// The category name for messages produced by this logger.
        /// </summary>
        private readonly string categoryName;

        /// <summary>
        /// The log file path.
        /// </summary>
        private readonly string logFilePath;

        /// <summary>
        /// Serialises writes to the shared daily log file across all loggers.
        /// </summary>
        private static readonly object LogFileLock = new object();

        /// <summary>
        /// Gets the log file name, made of the <see cref="LogFileName"/> prefix and the current date in MM-dd-yy format.
        /// </summary>
        public static string GetLogFileName() => $"{LogFileName}{DateTime.Now.Date.ToString(DateTimeFormat)}{LogFileExtension}";

        /// <summary>
        /// Begins a logical operation scope.
        /// </summary>
        /// <typeparam name="TState">The type of the state to begin scope for.</typeparam>
        /// <param name="state">The identifier for the scope.</param>
        /// <returns>An IDisposable that ends the logical operation scope on dispose.</returns>
        public IDisposable BeginScope<TState>(TState state) => null!;

        /// <summary>
        /// Checks if the given LogLevel is enabled.
        /// </summary>
        /// <param name="logLevel">The LogLevel to be checked.</param>
        /// <returns>true if enabled.</returns>
        public bool IsEnabled(LogLevel logLevel) => true;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomLogger"/> class.
        /// </summary>
        /// <param name="categoryName">The category name for messages produced by this logger.</param>
        public CustomLogger(string categoryName)
        {
            this.categoryName = categoryName;

            var directory = FileSystem.Current.AppDataDirectory;
            var logFileName = GetLogFileName();

            // The path is fixed here, so a logger created before midnight keeps appending to that
            // day's file afterwards.
            logFilePath = Path.Combine(directory, logFileName);

            // This runs before the existence check. Every logger construction removes all earlier
            // logs_dev_ files, leaving at most today's.
            DeleteLogs(directory, logFilePath);

            lock (LogFileLock)
            {
                // Checked before the writer is opened, because opening in append mode creates the
                // file.
                var isEmptyLogFile = !File.Exists(logFilePath);

                using (var logFileWriter = new StreamWriter(logFilePath, true))
                {
                    // The device header goes only at the top of a new file, so loggers created later
                    // the same day don't repeat it.
                    if (isEmptyLogFile)
                    {
                        logFileWriter.WriteLine($"Device form factor: {DeviceInfo.Current.Idiom.ToString()}");
                        logFileWriter.WriteLine($"Device model: {DeviceInfo.Current.Manufacturer} - {DeviceInfo.Current.Model}");
                        logFileWriter.WriteLine($"Device platform: {DeviceInfo.Current.Platform.ToString()} - {DeviceInfo.Current.VersionString}");
                        logFileWriter.WriteLine($"App version: {AppInfo.Current.VersionString}");
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the files in <paramref name="directory"/> whose names start with <see cref="LogFileName"/>,
        /// except the file at <paramref name="logFilePathToIgnore"/>.
        /// </summary>
        /// <param name="directory">The directory to use when relative log file paths are used.</param>
        /// <param name="logFilePathToIgnore">The log file path to ignore.</param>
        private void DeleteLogs(string directory, string logFilePathToIgnore)
        {
            // GetFiles returns full paths, so they can match the full-path prefix built from the
            // same directory.
            var logFiles = Directory.GetFiles(directory);
            var logsPath = Path.Combine(directory, LogFileName);

            // If the path to the existing log file is available, make sure the files added to the list do not include this file
            var logFilesToDelete = logFiles
                .Where(x => x != logFilePathToIgnore && x.StartsWith(logsPath))
                .Select(x => Path.Combine(directory, x));

            foreach (var logFile in logFilesToDelete)
            {
                File.Delete(logFile);
            }
        }

        /// <summary>
        /// Appends the message to the log file.
        /// </summary>
        /// <typeparam name="TState">The type of the state.</typeparam>
        /// <param name="logLevel">The log level.</param>
        /// <param name="eventId">The ID of the event.</param>
        /// <param name="state">The state to log.</param>
        /// <param name="exception">The exception to log.</param>
        /// <param name="formatter">The message formatter to use.</param>
        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
        {
            // Formatting happens before the file is opened, so a throwing formatter leaves the
            // file untouched.
            var message = formatter(state, exception);
            if (exception != null)
            {
                message += Environment.NewLine + exception.ToString();
            }

            lock (LogFileLock)
            {
                using (var logFileWriter = new StreamWriter(logFilePath, true))
                {
                    // The timestamp uses the current culture's default DateTime format. The line
                    // reaches the file when the writer is disposed.
                    logFileWriter.WriteLine($"{logLevel.ToString()}({DateTime.Now.ToString()}): {this.categoryName} => {message}");
                }
            }
        }
    }
}
