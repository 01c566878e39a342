using System.Collections;
using UnityEngine;

namespace SoccerVR
{
    /// <summary>
    /// The viewer's Lua scripts. This build ships none, so there is nothing to load.
    /// </summary>
    public static class LuaManager
    {
        public static IEnumerator Initialize()
        {
            Debug.Log("[LuaManager] no Lua scripts");
            yield break;
        }
    }
}
