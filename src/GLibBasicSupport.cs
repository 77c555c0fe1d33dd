/*
 * Writes colored console messages (white for info, red for errors, yellow for warnings, green for
 * success) and exposes a few fixed platform values. All four writers lock the same shared object,
 * so one caller's color change and text cannot interleave with another's. Each writer saves the
 * current foreground color, writes the line, then restores that color.
 */
using System;
using System.Net;

namespace GLib.Inner
{
    /// <summary>
    /// One lock shared by every console writer, so the color set and the text written stay paired.
    /// </summary>
    static class ConsoleSyncObjHolder { public static readonly object SyncObj = new object(); }

    class GLibBasicSupport
    {
        public static readonly string Name = "WIN";

        /// <summary>
        /// Always -1 here.
        /// </summary>
        public static int FrameCount => -1;

        public static void Info(string format, params object[] args)
        {
            lock (ConsoleSyncObjHolder.SyncObj)
            {
                var oldColor = Console.ForegroundColor;
                Console.ForegroundColor = ConsoleColor.White;
                // When no arguments are given, the message is printed as is, so braces in it are
                // not parsed as format items.
                Console.WriteLine(args?.Length > 0 ? string.Format(format, args) : format);
                Console.ForegroundColor = oldColor;
            }

        }
        public static void Error(string format, params object[] args)
        {

            lock (ConsoleSyncObjHolder.SyncObj)
            {
                var oldColor = Console.ForegroundColor;
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine(args?.Length > 0 ? string.Format(format, args) : format);
                Console.ForegroundColor = oldColor;
            }
        }

        public static void Warn(string formatString, params object[] objs)
        {
            lock (ConsoleSyncObjHolder.SyncObj)
            {
                var oldColor = Console.ForegroundColor;
                Console.ForegroundColor = ConsoleColor.Yellow;
                // Formatting happens only when at least one argument is given, so with none a
                // literal "{0}" prints unchanged.
                if (objs.Length == 0) Console.WriteLine(formatString);
                else Console.WriteLine(formatString, objs);
                Console.ForegroundColor = oldColor;
            }
        }

        public static void Success(string formatString, params object[] objs)
        {
            lock (ConsoleSyncObjHolder.SyncObj)
            {
                var oldColor = Console.ForegroundColor;
                Console.ForegroundColor = ConsoleColor.Green;
                if (objs.Length == 0) Console.WriteLine(formatString);
                else Console.WriteLine(formatString, objs);
                Console.ForegroundColor = oldColor;
            }
        }


        public static void TrySetServicePointConnectionLeaseTimeOut(ServicePoint sp, int t)
        {
            // Lease timeout in milliseconds for connections through this ServicePoint; -1 keeps
            // connections open indefinitely.
            sp.ConnectionLeaseTimeout = t;
        }


        public static bool RunInMSConsole => true;
    }

}
