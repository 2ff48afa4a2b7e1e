/*
 * Drives the service through the VisualStudio host to check which host events reach subscribers
 * and that the cancel flag stays untouched. It also checks how WindowHWnd and the constructor fail
 * on unsuitable arguments. xUnit makes a new instance per test, so each test starts with its own
 * host and an empty seen list.
 */
using System;
using System.Collections.Generic;
using EnvDTE;
using ITabsStudio2010Helper;
using VSInterop;
using Xunit;

public class EnvDTEInteropServiceTests
{
    private readonly VisualStudio host = new VisualStudio();
    private readonly IEnvDTEInteropService service;
    private readonly List<string> seen = new List<string>();

    public EnvDTEInteropServiceTests()
    {
        service = new EnvDTEInteropService(host);
    }

    [Fact]
    public void WindowEventsAreForwardedButNotMovesOfTheMainWindowOrOfNoWindow()
    {
        service.WindowCreated += () => seen.Add("created");
        service.WindowActivated += () => seen.Add("activated");
        service.WindowMoved += () => seen.Add("moved");
        service.WindowClosing += () => seen.Add("closing");
        var tool = host.Window(vsWindowType.vsWindowTypeToolWindow, 7);
        host.Raise("WindowCreated", tool);
        // The second argument is the window losing focus; a null there still yields an activated
        // notification.
        host.Raise("WindowActivated", tool, null);
        host.Raise("WindowMoved", tool, 1, 2, 3, 4);
        // Neither this main-window move nor the following move with a null window may reach seen,
        // so only one "moved" is expected.
        host.Raise("WindowMoved", host.Window(vsWindowType.vsWindowTypeMainWindow, 1), 1, 2, 3, 4);
        host.Raise("WindowMoved", null, 1, 2, 3, 4);
        host.Raise("WindowClosing", tool);
        Assert.Equal(new[] { "created", "activated", "moved", "closing" }, seen);
    }

    [Fact]
    public void DocumentClosingAndCommandsAreForwardedAndNeverCancelled()
    {
        service.DocumentClosing += () => seen.Add("document");
        service.CommandBeforeExecute += (guid, id) => seen.Add($"before {guid} {id}");
        service.CommandAfterExecute += (guid, id) => seen.Add($"after {guid} {id}");
        host.Raise("DocumentClosing", (Document)null);
        // The array is passed as the params array itself, so a handler's write to the cancel flag
        // at index 4 stays visible to the final assert.
        var before = new object[] { "{A}", 5, null, null, false };
        host.Raise("BeforeExecute", before);
        host.Raise("AfterExecute", "{B}", 6, null, null);
        Assert.Equal(new[] { "document", "before {A} 5", "after {B} 6" }, seen);
        Assert.False((bool)before[4]);
    }

    [Fact]
    public void WindowHWndNeedsAWindowAndTheServiceAServiceProvider()
    {
        Assert.Equal((IntPtr)42, service.WindowHWnd(host.Window(vsWindowType.vsWindowTypeDocument, 42)));
        // A string is not a Window, so InvalidCastException is expected.
        Assert.Throws<InvalidCastException>(() => service.WindowHWnd("no window"));
        // A plain object is not a service provider, so construction must throw.
        Assert.ThrowsAny<Exception>(() => new EnvDTEInteropService(new object()));
    }
}
