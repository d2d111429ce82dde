/*
 * The Android log target for XLog. The base Print first drops entries below this printer's level.
 * PrintInternal then appends any exception's text to the message and routes each XLogLevel to the
 * matching Android Log call, with Terrible going to Log.Wtf.
 */
using System;
using Android.Util;

namespace GalviLor.Logging
{
    /// <summary>
    /// Writes log entries to the Android log, at the matching priority.
    /// </summary>
    public class XLogAndroidPrinter : XLogPrinter
    {
        /// <summary>
        /// With no level given, the base default of Verbose applies, so nothing is filtered out.
        /// </summary>
        public XLogAndroidPrinter()
        {
        }

        public XLogAndroidPrinter(XLogLevel level) : base(level)
        {
        }

        protected override void PrintInternal(DateTime timestamp, XLogLevel level, string tag, string message, Exception exception)
        {
            if (exception != null)
            {
                // The exception's ToString, with its type, message and stack trace, is added on
                // its own line, because the Log calls below are given only a tag and a message.
                message += "\n" + exception;
            }

            // A level with no case here matches nothing, so this printer writes nothing for it.
            switch (level)
            {
                case XLogLevel.Verbose:
                    Log.Verbose(tag, message);
                    break;
                case XLogLevel.Debug:
                    Log.Debug(tag, message);
                    break;
                case XLogLevel.Info:
                    Log.Info(tag, message);
                    break;
                case XLogLevel.Warn:
                    Log.Warn(tag, message);
                    break;
                case XLogLevel.Error:
                    Log.Error(tag, message);
                    break;
                case XLogLevel.Terrible:
                    Log.Wtf(tag, message);
                    break;
                // File entries are for the file printer only.
            }
        }
    }
}
