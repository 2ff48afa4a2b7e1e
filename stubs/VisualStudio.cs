// A stand-in for Visual Studio, the host that loads the package; it is not Visual Studio.
// It answers SDTE with a DTE2 whose event objects keep the handlers attached to them, and
// raises those events with the caller's arguments.
using System;
using System.Collections.Generic;
using System.Reflection;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell.Interop;

public class VisualStudio : IServiceProvider
{
    private readonly Dictionary<string, object> handlers = new Dictionary<string, object>();

    public object GetService(Type serviceType)
    {
        return serviceType == typeof(SDTE) ? StandIn.Make(typeof(DTE2), handlers) : null;
    }

    public Window Window(vsWindowType type, IntPtr hWnd)
    {
        return (Window)StandIn.Make(typeof(Window),
            new Dictionary<string, object> { ["get_Type"] = type, ["get_HWnd"] = hWnd });
    }

    public void Raise(string name, params object[] args)
    {
        ((Delegate)handlers[name]).DynamicInvoke(args);
    }
}

public class StandIn : DispatchProxy
{
    private Dictionary<string, object> values;

    public static object Make(Type type, Dictionary<string, object> values)
    {
        var proxy = (StandIn)Create(type, typeof(StandIn));
        proxy.values = values;
        return proxy;
    }

    protected override object Invoke(MethodInfo method, object[] args)
    {
        var name = method.Name;
        if (name.StartsWith("add_"))
        {
            name = name.Substring(4);
            values[name] = Delegate.Combine(values.GetValueOrDefault(name) as Delegate, (Delegate)args[0]);
            return null;
        }
        return values.TryGetValue(name, out var value) ? value : Make(method.ReturnType, values);
    }
}
