/*
 * Type-keyed registry that lazily creates one instance per requested type through Activator, so T
 * needs a public parameterless constructor. Reset and ResetAll drop instances, so the next Get
 * builds a fresh object.
 */
using System;
using System.Collections.Generic;

public class Singleton
{

    private static Dictionary<Type, object> instances = new Dictionary<Type, object>();

    public static T Get<T>()
    {
        Type t = typeof(T);
        if (!instances.ContainsKey(t))
        {
            instances.Add(t, Activator.CreateInstance(t));
        }
        return (T)instances[t];
    }

    public static void Reset<T>()
    {
        Type t = typeof(T);
        if (instances.ContainsKey(t))
        {
            instances.Remove(t);
        }
    }

    public static void ResetAll()
    {
        instances = new Dictionary<Type, object>();
    }
}
