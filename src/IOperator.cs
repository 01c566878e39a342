using UnityEngine;

/// <summary>
/// An effect that PluginOpertor runs on the object being looked at: Stay while it is, Exit when it
/// is left.
/// </summary>
public interface IOperator
{
    void Stay(GameObject target);

    void Exit(GameObject target);
}
