using UnityEngine;

/// <summary>
/// Base of the items a ListDataRenderer fills; subclasses override data to show the record.
/// </summary>
public abstract class BaseDataItem : MonoBehaviour, IData
{
    public virtual WData data { get; set; }
}
