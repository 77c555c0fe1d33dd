/*
 * Reports facts about the running process: its entry assembly, an identity string made from the
 * executable name, the user and the machine, and the root paths taken from GlibSupportConfig.
 */
using System;
using System.IO;
using System.Reflection;
namespace GLib.Inner
{
    class GLibSupport
    {

        public static Assembly MainAssembly
        {
            get
            {
                return Assembly.GetEntryAssembly();
            }
        }

        public static string GetSysUser()
        {
            try
            {
                var exeName = Assembly.GetEntryAssembly()?.Location;
                if (exeName != null) exeName = Path.GetFileNameWithoutExtension(exeName);
                // Example: App.exe run by Administrator on HOST1 yields "App.X.HOST1".
                return $"{exeName}.{Environment.UserName?.Replace("Administrator", "X")?.Replace("SYSTEM", "S")}.{Environment.MachineName}";
            }
            catch (Exception e)
            {
                GLibBasicSupport.Warn("获取系统用户异常 {0}", e.ToString());
                // Any failure is logged as a warning and yields "NA" instead of throwing.
                return "NA";
            }
        }

        public static string DeviceIdLong => null;
        public static bool UnityContext => false;
        public static string DeviceSimpleInfo => null;

        /// <summary>
        /// These initializers read GlibSupportConfig once, when GLibSupport's type initializes, so
        /// the config must be set before then.
        /// </summary>
        public static string ProjectRoot { get; } = GlibSupportConfig.ProjectRoot ?? "./";
        public static string TempRoot { get; } = GlibSupportConfig.TempRoot;
    }

    public static class GlibSupportConfig
    {
        public static string ProjectRoot { internal get; set; }
        public static string TempRoot { internal get; set; }
    }

}
