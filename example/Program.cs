/*
 * Takes optional project and temp roots from the first two arguments, logs the user, platform,
 * assembly and roots in four colours, then sets a localhost service point's lease timeout and
 * reports it.
 */
using System;
using System.Net;
using GLib.Inner;

// The roots are read once, when GLibSupport is first used, so they are set before that.
GlibSupportConfig.ProjectRoot = args.Length > 0 ? args[0] : null;
// A missing argument leaves that root null.
GlibSupportConfig.TempRoot = args.Length > 1 ? args[1] : null;
GLibBasicSupport.Info("System user: {0}", GLibSupport.GetSysUser());
GLibBasicSupport.Info("Platform: " + GLibBasicSupport.Name);
GLibBasicSupport.Success("Runs in an MS console: {0}", GLibBasicSupport.RunInMSConsole);
GLibBasicSupport.Success("Main assembly: " + GLibSupport.MainAssembly.GetName().Name);
GLibBasicSupport.Warn("Project root: {0}", GLibSupport.ProjectRoot);
GLibBasicSupport.Warn("Temp root: " + (GLibSupport.TempRoot ?? "(none)"));

var sp = ServicePointManager.FindServicePoint(new Uri("http://localhost/"));
// 60000 ms is one minute.
GLibBasicSupport.TrySetServicePointConnectionLeaseTimeOut(sp, 60000);
GLibBasicSupport.Error("Connection lease timeout: {0} ms", sp.ConnectionLeaseTimeout);
GLibBasicSupport.Error("No request is sent to " + sp.Address);
