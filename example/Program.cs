/*
 * Wires an EnvDTEInteropService to a VisualStudio host and prints a line for each service event.
 * It then raises host window, document and command events in sequence and prints the tool window's
 * handle.
 */
using System;
using EnvDTE;
using ITabsStudio2010Helper;
using VSInterop;

var host = new VisualStudio();
IEnvDTEInteropService service = new EnvDTEInteropService(host);
service.WindowCreated += () => Console.WriteLine("window created");
service.WindowActivated += () => Console.WriteLine("window activated");
service.WindowMoved += () => Console.WriteLine("window moved");
service.WindowClosing += () => Console.WriteLine("window closing");
service.DocumentClosing += () => Console.WriteLine("document closing");
service.CommandBeforeExecute += (guid, id) => Console.WriteLine($"before command {guid} {id}");
service.CommandAfterExecute += (guid, id) => Console.WriteLine($"after command {guid} {id}");

// Window returns an object whose Type and HWnd getters give these values, so 4242 is the handle
// printed at the end.
var tool = host.Window(vsWindowType.vsWindowTypeToolWindow, 4242);
var main = host.Window(vsWindowType.vsWindowTypeMainWindow, 1);
host.Raise("WindowCreated", tool);
host.Raise("WindowActivated", tool, main);
host.Raise("WindowMoved", tool, 10, 20, 300, 200);
// The tests expect moves of the main window not to be forwarded, so this Raise prints nothing.
host.Raise("WindowMoved", main, 0, 0, 1024, 768);
host.Raise("DocumentClosing", (Document)null);
host.Raise("BeforeExecute", "{5EFC7975-14BC-11CF-9B2B-00AA00573819}", 1627, null, null, false);
host.Raise("AfterExecute", "{5EFC7975-14BC-11CF-9B2B-00AA00573819}", 1627, null, null);
host.Raise("WindowClosing", tool);
Console.WriteLine($"HWnd of the tool window: {service.WindowHWnd(tool)}");
