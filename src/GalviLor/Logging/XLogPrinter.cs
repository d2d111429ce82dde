/*
 * The base class for log targets. Each printer holds a minimum level fixed at construction. Print
 * hands an entry to the subclass's PrintInternal only when the entry's level is at or above that
 * minimum.
 */
using System;

namespace GalviLor.Logging
{
    /// <summary>
    /// Writes log entries somewhere. Entries below the printer's own level are dropped.
    /// </summary>
    public abstract class XLogPrinter
    {
        readonly XLogLevel _level;

        /// <summary>
        /// With no level given, Verbose becomes the minimum.
        /// </summary>
        protected XLogPrinter() : this(XLogLevel.Verbose)
        {
        }

        protected XLogPrinter(XLogLevel level)
        {
            _level = level;
        }

        public void Print(DateTime timestamp, XLogLevel level, string tag, string message, Exception exception)
        {
            // This compares the enum's underlying values, so which entries pass depends on the
            // order in which XLogLevel declares its members.
            if (level >= _level)
                PrintInternal(timestamp, level, tag, message, exception);
        }

        protected abstract void PrintInternal(DateTime timestamp, XLogLevel level, string tag, string message, Exception exception);
    }
}
