/*
 * Yield instruction that keeps a coroutine waiting until isDone is set, then leaves result and
 * error for it to read.
 */
namespace RallaLia.ResourceManage
{
    public class LoadResult : UnityEngine.CustomYieldInstruction
    {
        public object result;

        public bool isDone = false;

        public string error = string.Empty;

        public override bool keepWaiting
        {
            get
            {
                return (!this.isDone);
            }
        }
    }
}
