/*
 * Appends log entries of level File as timestamped lines to a text file in Android external
 * storage, and ignores every other level. PrintInternal builds the line from local time, the
 * managed thread id and the message plus any exception text, then passes it to Write. Write checks
 * storage permission, remembers a granted result, and appends under a lock on the storage
 * directory object. Errors from the permission check or the file write are swallowed.
 */
using System;
using System.Threading.Tasks;
using Java.IO;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;

namespace GalviLor.Logging
{
    public class XLogAndroidFilePrinter : XLogPrinter
    {
        private Java.IO.File _path;
        /// <summary>
        /// Once true it is never checked again; while false, every write queries the permission
        /// again.
        /// </summary>
        private bool _permitted;

        public XLogAndroidFilePrinter()
        {
            Init();
        }

        public XLogAndroidFilePrinter(XLogLevel level) : base(level)
        {
            Init();
        }

        protected override void PrintInternal(DateTime timestamp, XLogLevel level, string tag, string message, Exception exception)
        {
            if (level == XLogLevel.File)
            {
                // A local time of 3:05:09 PM prints as 15:05:09, since HH is the 24-hour clock.
                var timeText = timestamp.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
                if (exception != null)
                {
                    message += "\n" + exception;
                }
                Write($"{timeText} [{System.Threading.Thread.CurrentThread.ManagedThreadId}] {message}");
            }
        }

        private void Init()
        {
            _path = Android.OS.Environment.ExternalStorageDirectory;
        }

        private async Task<bool> HasStoragePermission()
        {
            var permitted = false;
            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);
                permitted = status == PermissionStatus.Granted;
            }
            catch
            {
            }
            return permitted;
        }

        /// <summary>
        /// PrintInternal does not await this, so the append may finish after the log call returns.
        /// </summary>
        private async void Write(string text)
        {
            if (!_permitted)
            {
                _permitted = await HasStoragePermission();
            }

            if (_permitted)
            {
                // prevent locked by another thread
                lock (_path)
                {
                    var file = new Java.IO.File(_path, "Zalvidor.Android.txt");
                    try
                    {
                        // The true argument opens the file for appending rather than overwriting
                        // it.
                        var writer = new FileWriter(file, true);
                        var buffer = new BufferedWriter(writer);
                        var output = new PrintWriter(buffer);

                        // point to path and write

                        output.Println(text);

                        // Closing the outer PrintWriter first pushes its text through the buffer
                        // to the file.
                        output.Flush();
                        output.Close();

                        buffer.Flush();
                        buffer.Close();

                        writer.Flush();
                        writer.Close();
                    }
                    catch
                    {
                    }
                }
            }
        }
    }
}
