// Stand-in for Unity's Integration Test Tools (not the real tools): IntegrationTest.Pass/Fail for a test
// scene made with the host's `add <object> <TestScript>` and run with `wait`.
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

public static class IntegrationTest
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Pass() { End("IntegrationTest Pass"); }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Fail() { End("IntegrationTest Fail"); }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Fail(string reason) { End("IntegrationTest Fail: " + reason); }

    // The first result ends the test, as the runner does: the line is logged and the objects carrying the
    // calling test script are deactivated, which stops their updates and coroutines. A result from a test
    // that has ended is dropped.
    static void End(string line)
    {
        Type test = CallingScript();
        GameObject[] objects = test == null ? new GameObject[0]
            : Object.FindObjectsOfType(test).Cast<Component>().Select(c => c.gameObject).Where(g => g.activeInHierarchy).Distinct().ToArray();
        if (test != null && objects.Length == 0) return;
        Debug.Log(line);
        foreach (GameObject go in objects) go.SetActive(false);
    }

    // The script whose code called Pass or Fail; a lambda or coroutine counts for the script declaring it.
    static Type CallingScript()
    {
        foreach (StackFrame frame in new StackTrace().GetFrames())
            for (Type t = frame.GetMethod()?.DeclaringType; t != null; t = t.DeclaringType)
                if (typeof(MonoBehaviour).IsAssignableFrom(t)) return t;
        return null;
    }
}
