using UnityEngine;

namespace SoccerVR
{
    /// <summary>
    /// A texture load of TextureManager: a coroutine yielding on it waits until it is done, then
    /// result holds the texture, or error says why there is none.
    /// </summary>
    public class TexureResult : CustomYieldInstruction
    {
        public bool isDone;
        public Texture result;
        public string error = string.Empty;

        public override bool keepWaiting
        {
            get { return !isDone; }
        }
    }
}
