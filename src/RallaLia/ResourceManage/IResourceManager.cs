using System.Collections;

namespace RallaLia.ResourceManage
{
    public interface IResourceManager
    {
        UnityEngine.Object Load(BaseResource resource);

        /// <summary>
        /// Run as a coroutine; once it ends, its Current is the LoadResult.
        /// </summary>
        IEnumerator LoadAsync(BaseResource resource, System.Func<float, ulong, float> progress = null);

        bool UnLoad(BaseResource resource);

        void UnLoadAll();
    }
}
