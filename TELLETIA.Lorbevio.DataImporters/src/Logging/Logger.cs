using System;

namespace TELLETIA.Logging
{
    public enum LogLevel
    {
        ERROR
    }

    /// <summary>
    /// Writes the plug-ins' messages to the program's log (Serilog).
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// Logs the message, its {0} filled with the argument, with the exception; with rethrow
        /// the exception is thrown afterwards, so the caller stops there.
        /// </summary>
        public static void Log(LogLevel level, string format, string argument, Exception exception, bool rethrow)
        {
            Serilog.Log.Error(exception, "{Message}", string.Format(format, argument));
            if (rethrow)
            {
                throw exception;
            }
        }
    }
}
