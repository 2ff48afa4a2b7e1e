/*
 * Re-raises Visual Studio automation window, document and command events as the
 * ITabsStudio2010Helper events. The constructor gets the DTE2 object from the package's service
 * provider, fetches the event sources and attaches private handlers. Each handler raises its
 * public event only when something is subscribed, and passes nothing on except a command's guid
 * and id. WindowHWnd turns a window object it receives back into its native handle.
 */
using System;
using Microsoft.VisualStudio.Shell.Interop;
using ITabsStudio2010Helper;
using EnvDTE80;
using EnvDTE;

namespace VSInterop
{
    public class EnvDTEInteropService : IEnvDTEInteropService, SEnvDTEInteropService
    {
        private DTE2 dte;
        /// <summary>
        /// The event source objects are kept in fields so their COM wrappers stay referenced and
        /// the attached handlers keep firing.
        /// </summary>
        private Events events;
        private WindowEvents windowEvents;
        private DocumentEvents documentEvents;
        private CommandEvents commandEvents;

        public event ITabsStudio2010Helper.EventHandler WindowActivated;
        public event ITabsStudio2010Helper.EventHandler WindowClosing;
        public event ITabsStudio2010Helper.EventHandler WindowCreated;
        public event ITabsStudio2010Helper.EventHandler WindowMoved;
        public event ITabsStudio2010Helper.EventHandler DocumentClosing;
        public event CommandEventHandler CommandBeforeExecute;
        public event CommandEventHandler CommandAfterExecute;

        public EnvDTEInteropService(object package)
        {
            // The package must implement IServiceProvider and supply a DTE2, otherwise the next
            // lines throw NullReferenceException.
            dte = (package as System.IServiceProvider)
                .GetService(typeof(SDTE)) as DTE2;
            events = dte.Events;
            windowEvents = events.WindowEvents[null];
            documentEvents = events.DocumentEvents[null];
            commandEvents = events.CommandEvents["{00000000-0000-0000-0000-000000000000}", 0];
            windowEvents.WindowActivated += OnWindowActivated;
            windowEvents.WindowClosing += OnWindowClosing;
            windowEvents.WindowCreated += OnWindowCreated;
            windowEvents.WindowMoved += OnWindowMoved;
            documentEvents.DocumentClosing += OnDocumentClosing;
            commandEvents.BeforeExecute += OnCommandBeforeExecute;
            commandEvents.AfterExecute += OnCommandAfterExecute;
        }

        private void OnCommandAfterExecute(string Guid, int ID,
            object CustomIn, object CustomOut)
        {
            CommandAfterExecute?.Invoke(Guid, ID);
        }

        /// <summary>
        /// CancelDefault is never set, so subscribers see the command but cannot stop it from
        /// running.
        /// </summary>
        private void OnCommandBeforeExecute(string Guid, int ID, object CustomIn,
            object CustomOut, ref bool CancelDefault)
        {
            CommandBeforeExecute?.Invoke(Guid, ID);
        }

        private void OnDocumentClosing(Document Document)
        {
            DocumentClosing?.Invoke();
        }

        private void OnWindowMoved(Window Window, int Top, int Left, int Width, int Height)
        {
            // Moves of the IDE main window, and calls with a null window, raise nothing; the new
            // bounds are discarded.
            if (Window != null && Window.Type != vsWindowType.vsWindowTypeMainWindow)
            {
                WindowMoved?.Invoke();
            }
        }

        private void OnWindowCreated(Window Window)
        {
            WindowCreated?.Invoke();
        }

        private void OnWindowClosing(Window Window)
        {
            WindowClosing?.Invoke();
        }

        private void OnWindowActivated(Window GotFocus, Window LostFocus)
        {
            WindowActivated?.Invoke();
        }

        /// <summary>
        /// The argument must be an EnvDTE Window, otherwise the cast throws InvalidCastException.
        /// </summary>
        public IntPtr WindowHWnd(object window)
        {
            return ((Window)window).HWnd;
        }
    }
}
