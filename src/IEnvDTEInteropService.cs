/*
 * Defines the service contract: parameterless window and document notifications, command
 * notifications that carry the command's GUID string and numeric ID, and a lookup of a window's
 * native handle.
 */
using System;

namespace ITabsStudio2010Helper
{
    public delegate void EventHandler();

    public delegate void CommandEventHandler(string Guid, int ID);

    public interface IEnvDTEInteropService
    {
        event EventHandler WindowActivated;
        event EventHandler WindowClosing;
        event EventHandler WindowCreated;
        event EventHandler WindowMoved;
        event EventHandler DocumentClosing;
        event CommandEventHandler CommandBeforeExecute;
        event CommandEventHandler CommandAfterExecute;

        IntPtr WindowHWnd(object window);
    }

    public interface SEnvDTEInteropService
    {
    }
}
