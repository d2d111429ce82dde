/*
 * Debug logger that fans each message out to a list of XLogPrinter objects. Every logging method
 * carries [Conditional("DEBUG")], so calls vanish from callers compiled without DEBUG. The
 * level-named helpers all funnel into the Print overload that takes an exception. That overload
 * drops entries below Level, derives a tag from the caller's file name and hands the same
 * timestamp to each printer. AddPrinter, RemovePrinter and RemoveAllPrinters replace the printer
 * array under a lock, so Print reads a snapshot without locking.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace GalviLor.Logging
{
    public static class XLog
    {
        /// <summary>
        /// Symbol tested by [Conditional]. It is evaluated when the calling code is compiled, so
        /// whether XLog calls survive depends on how each caller is built.
        /// </summary>
        const string PrintConditional = "DEBUG";
        public static XLogLevel Level { get; set; } = XLogLevel.Verbose;
        /// <summary>
        /// [CallerFilePath] fills filePath at compile time with the calling source file, which
        /// FilePathToTag later turns into the tag.
        /// </summary>
        [Conditional (PrintConditional)]
        public static void V(string message, [CallerFilePath] string filePath = null)
        {
            Print(XLogLevel.Verbose, message, filePath);
        }
        [Conditional (PrintConditional)]
        public static void V(string message, Exception exception, [CallerFilePath] string filePath = null)
        {
            Print(XLogLevel.Verbose, message, exception, filePath);
        }
        [Conditional (PrintConditional)]
        public static void D(string message, [CallerFilePath] string filePath = null)
        {
            Print(XLogLevel.Debug, message, filePath);
        }

        [Conditional (PrintConditional)]
        public static void D(string message, Exception exception, [CallerFilePath] string filePath = null)
        {
            Print(XLogLevel.Debug, message, exception, filePath);
        }
        [Conditional (PrintConditional)]
        public static void I(string message, [CallerFilePath] string filePath = null)
        {
            Print(XLogLevel.Info, message, filePath);
        }
        [Conditional (PrintConditional)]
        public static void I(string message, Exception exception, [CallerFilePath] string filePath = null)
        {
            Print(XLogLevel.Info, message, exception, filePath);
        }
        [Conditional (PrintConditional)]
        public static void W(string message, [CallerFilePath] string filePath = null)
        {
            Print(XLogLevel.Warn, message, filePath);
        }
        [Conditional (PrintConditional)]
        public static void W(string message, Exception exception, [CallerFilePath] string filePath = null)
        {
            Print(XLogLevel.Warn, message, exception, filePath);
        }
        [Conditional (PrintConditional)]
        public static void E(string message, [CallerFilePath] string filePath = null)
        {
            Print(XLogLevel.Error, message, filePath);
        }
        [Conditional (PrintConditional)]
        public static void E(string message, Exception exception, [CallerFilePath] string filePath = null)
        {
            Print(XLogLevel.Error, message, exception, filePath);
        }
        [Conditional (PrintConditional)]
        public static void WTF(string message, [CallerFilePath] string filePath = null)
        {
            Print(XLogLevel.Terrible, message, filePath);
        }
        [Conditional (PrintConditional)]
        public static void WTF(string message, Exception exception, [CallerFilePath] string filePath = null)
        {
            Print(XLogLevel.Terrible, message, exception, filePath);
        }
        [Conditional (PrintConditional)]
        public static void Print(XLogLevel level, string message, [CallerFilePath] string filePath = null)
        {
            Print(level, message, null, filePath);
        }
        [Conditional (PrintConditional)]
        public static void LogToFile(string message)
        {
            LogToFile(message, null);
        }
        [Conditional (PrintConditional)]
        public static void LogToFile(string message, Exception exception)
        {
        }
        [Conditional (PrintConditional)]
        public static void Print(XLogLevel level, string message, Exception exception, [CallerFilePath] string filePath = null)
        {
            if (level < Level) {
                // Ignore entries lower than set level.
                // Level to Check is determined by the user.
                return;
            }

            // Reads the volatile field once, so the loop works on one snapshot even if AddPrinter
            // or RemovePrinter swaps the array meanwhile.
            XLogPrinter[] printers = _printers;

            if (printers.Length == 0)
            {
                // Warns only once; the flag is reset only when RemovePrinter empties the list.
                if (!_noPrintersWarned)
                {
                    // Check that there are printers to add the log to, if not warn
                    Console.WriteLine("WARNING: Attempted to XLog to print a message, but no printers have been added.");
                    _noPrintersWarned = true;
                }
            }
            else
            {
                // Convert the filePath to a tag
                string tag = FilePathToTag(filePath);

                // Capture the date once so it's consistently applied to each printer output.
                DateTime curr = DateTime.Now;
                // Print the message to all the configured printers
                foreach(XLogPrinter p in printers)
                {
                    // A printer that throws ends the loop, so the printers after it miss this
                    // entry.
                    p.Print(curr, level, tag, message, exception);
                }
            }
        }

        /// <summary>
        /// Copy-on-write: builds an array one element longer and publishes it with a single
        /// assignment. The same printer can be added twice and then prints each entry twice.
        /// </summary>
        public static void AddPrinter(XLogPrinter printer)
        {
            if (printer == null)
                throw new ArgumentNullException(nameof(printer));

            lock (_printersLock)
            {
                XLogPrinter[] oldPrinters = _printers;
                XLogPrinter[] newPrinters = new XLogPrinter[oldPrinters.Length + 1];
                Array.Copy(oldPrinters, newPrinters, oldPrinters.Length);
                newPrinters[oldPrinters.Length] = printer;
                _printers = newPrinters;
            }
        }

        /// <summary>
        /// Removes only the first entry that is == to printer. A null printer or one that is not in
        /// the list leaves everything unchanged.
        /// </summary>
        public static void RemovePrinter(XLogPrinter printer)
        {
            if (printer == null)
                return;

            lock (_printersLock)
            {
                XLogPrinter[] oldPrinters = _printers;
                int foundIndex = -1;

                for(int i = 0 ; i < oldPrinters.Length ; i++)
                {
                    if(oldPrinters[i] == printer)
                    {
                        foundIndex = i;
                        break;
                    }
                }

                if(foundIndex >= 0)
                {
                    XLogPrinter[] newPrinters = new XLogPrinter[oldPrinters.Length - 1];
                    Array.Copy(oldPrinters, 0, newPrinters, 0, foundIndex);
                    // Copies the tail after foundIndex. With 3 printers and foundIndex 1, the new
                    // array has length 2, and element 2 moves to index 1.
                    Array.Copy(oldPrinters, foundIndex + 1, newPrinters, foundIndex, newPrinters.Length - foundIndex);
                    _printers = newPrinters;

                    if(newPrinters.Length == 0)
                    {
                        // Reset the flag so that we now warn about no printers again
                        _noPrintersWarned = false;
                    }
                }
            }
        }
        
        /// <summary>
        /// Swaps in a fresh empty array and leaves _noPrintersWarned as it is, unlike
        /// RemovePrinter.
        /// </summary>
        public static void RemoveAllPrinters()
        {
            lock (_printersLock)
            {
                if(_printers.Length != 0)
                    _printers = new XLogPrinter[0];
            }
        }

        volatile static XLogPrinter[] _printers = new XLogPrinter[0];
        
        /// <summary>
        /// Serializes the writers only; Print never takes this lock.
        /// </summary>
        static object _printersLock = new object();
        
        volatile static bool _noPrintersWarned = false;


        /// <summary>
        /// Scans backwards from the end: the first '.' seen before any '/' or '\' marks the
        /// extension, and the first separator ends the scan. "src/App/Main.cs" gives "Main",
        /// "lib/archive.tar.gz" gives "archive.tar", and "dir.v2/Makefile" gives "Makefile",
        /// because that dot lies before the separator.
        /// </summary>
        static string FilePathToTag(string filePath)
        {
            if(filePath == null)
                return null;

            // Parse out the file name, can support both \ or / as paths
            int len = filePath.Length;
            int fileNameIndex = 0;
            int extensionIndex = -1;
            for(int i = len - 1 ; i >= 0 ; i--)
            {
                char c = filePath[i];
                if(c == '/' || c == '\\')
                {
                    fileNameIndex = i + 1;
                    break;
                }
                else if(extensionIndex < 0 && c == '.')
                {
                    extensionIndex = i;
                }
            }

            if(extensionIndex < 0)
            {
                // Return the fileName
                if(fileNameIndex == 0)
                    return filePath;
                else
                    return filePath.Substring(fileNameIndex);
            }
            else
            {
                // A file name that starts with a dot, such as ".profile", yields an empty tag.
                return filePath.Substring(fileNameIndex, extensionIndex - fileNameIndex);
            }
        }
    }
}
