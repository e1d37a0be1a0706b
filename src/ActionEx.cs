/*
 * Null-tolerant invokers for Action delegates of zero to two arguments. A null delegate is
 * skipped, and any exception the delegate throws is caught and passed to Debuger.LogError, so
 * callers such as the clip-loading callbacks keep running.
 */
using System;

#region extends

public static class ActionEx
{
    public static void SafeInvoke(this Action action)
    {
        try
        {
            if (action == null)
            {
                return;
            }

            // For a multicast delegate, a handler that throws stops the handlers after it from
            // running.
            action();
        }
        catch (Exception e)
        {
            Debuger.LogError(e);
        }
    }

    public static void SafeInvoke<T>(this Action<T> action, T t)
    {
        try
        {
            if (action == null)
            {
                return;
            }

            action(t);
        }
        catch (Exception e)
        {
            Debuger.LogError(e);
        }
    }

    public static void SafeInvoke<T1, T2>(this Action<T1, T2> action, T1 t1, T2 t2)
    {
        try
        {
            if (action == null)
            {
                return;
            }

            action(t1, t2);
        }
        catch (Exception e)
        {
            Debuger.LogError(e);
        }
    }
}

#endregion
