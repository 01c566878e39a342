/*
 * Static list for each T: Begin clears it and refills it with T components gathered recursively
 * under an object, and End clears it. All callers share it.
 */
using System.Collections.Generic;
using CommonSoft;
using UnityEngine;

public static class UnityComponentList<T> where T:Component
{
    public static List<T> List { get { return _list; } }

    public static void Begin(GameObject obj)
    {
        _list.Clear();
        UnityAssisstant.GetComponentRecursively<T>(obj, _list);
    }

    public static void End()
    {
        _list.Clear();
    }

    static List<T> _list = new List<T>();
}
