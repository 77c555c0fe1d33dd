/*
 * Checks the console logging helpers and GLibSupport values by sending Console.Out to a recorder
 * that notes the foreground colour at each written line. Record swaps the writer in and back out
 * around each action, and Kinds pairs every log method with the colour it must use, so tests
 * compare each recorded colour against that table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using GLib.Inner;
using Xunit;

namespace GLib.Tests
{
    /// <summary>Records each line with the console's foreground colour as it is written.</summary>
    class ColourRecorder : TextWriter
    {
        public readonly List<(ConsoleColor, string)> Lines = new List<(ConsoleColor, string)>();
        public override Encoding Encoding => Encoding.UTF8;
        /// <summary>
        /// The colour is read at write time, so a line written while another thread has set a
        /// different colour shows up; the lock keeps concurrent adds intact.
        /// </summary>
        public override void WriteLine(string value) { lock (Lines) Lines.Add((Console.ForegroundColor, value)); }
    }

    public class GLibSupportTests
    {
        static readonly (ConsoleColor Colour, Action<string, object[]> Write)[] Kinds =
        {
            (ConsoleColor.White, GLibBasicSupport.Info), (ConsoleColor.Red, GLibBasicSupport.Error),
            (ConsoleColor.Yellow, GLibBasicSupport.Warn), (ConsoleColor.Green, GLibBasicSupport.Success),
        };

        static List<(ConsoleColor, string)> Record(Action write)
        {
            var old = Console.Out;
            var recorder = new ColourRecorder();
            Console.SetOut(recorder);
            // The finally block restores the original writer even if the action throws.
            try { write(); }
            finally { Console.SetOut(old); }
            return recorder.Lines;
        }

        [Fact]
        public void EachKindWritesInItsColourFormatsOnlyWithArgumentsAndRestoresTheColour()
        {
            // Cyan is a marker: each helper must put it back after writing.
            Console.ForegroundColor = ConsoleColor.Cyan;
            foreach (var (colour, write) in Kinds)
            {
                // "{plain}" would throw if it were formatted, so seeing it verbatim shows there is
                // no formatting without arguments; "n={0}" with 7 gives "n=7".
                var lines = Record(() => { write("{plain}", new object[0]); write("n={0}", new object[] { 7 }); });
                Assert.Equal(new List<(ConsoleColor, string)> { (colour, "{plain}"), (colour, "n=7") }, lines);
                Assert.Equal(ConsoleColor.Cyan, Console.ForegroundColor);
            }
        }

        [Fact]
        public void LinesFromManyThreadsKeepTheirOwnColour()
        {
            // All four threads leave the barrier together so that their writes interleave.
            var start = new Barrier(4);
            var threads = Array.ConvertAll(new[] { 0, 1, 2, 3 }, k => new Thread(() =>
            {
                start.SignalAndWait();
                for (var i = 0; i < 2000; i++) Kinds[k].Write("{0}", new object[] { k });
            }));
            var lines = Record(() =>
            {
                foreach (var t in threads) t.Start();
                foreach (var t in threads) t.Join();
            });
            // Four threads times 2000 writes each.
            Assert.Equal(8000, lines.Count);
            // Each line's text is its thread's index, which maps back to the expected colour.
            foreach (var (colour, text) in lines) Assert.Equal(Kinds[int.Parse(text)].Colour, colour);
        }

        [Fact]
        public void SysUserIsEntryAssemblyUserAndMachine()
        {
            var exe = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location);
            // The expected user name shortens Administrator to X and SYSTEM to S.
            var user = Environment.UserName.Replace("Administrator", "X").Replace("SYSTEM", "S");
            Assert.Equal(new[] { exe, user, Environment.MachineName }, GLibSupport.GetSysUser().Split('.'));
        }

        [Fact]
        public void RootsAreTakenFromTheConfigSetBeforeFirstUse()
        {
            GlibSupportConfig.ProjectRoot = "/project/root";
            GlibSupportConfig.TempRoot = "/temp/root";
            Assert.Equal("/project/root", GLibSupport.ProjectRoot);
            Assert.Equal("/temp/root", GLibSupport.TempRoot);
        }

        [Fact]
        public void ServicePointLeaseTimeoutIsSet()
        {
            var sp = ServicePointManager.FindServicePoint(new Uri("http://localhost/"));
            GLibBasicSupport.TrySetServicePointConnectionLeaseTimeOut(sp, 12345);
            Assert.Equal(12345, sp.ConnectionLeaseTimeout);
        }
    }
}
