// Stand-in for LitJson's JsonIgnore attribute (found in Unity builds of LitJson, absent from the
// LitJson 0.19 package): a marker only. LitJson 0.19's JsonMapper does not look for it, so a
// marked member is still written by JsonMapper.ToJson; no game script serializes a marked type.
using System;

namespace LitJson
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class JsonIgnore : Attribute
    {
    }
}
