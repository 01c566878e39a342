/*
 * Audio resource entry that adds a preload count, one by default, to the base path and name.
 */
using UnityEngine;

namespace RallaLia.ResourceManage
{
    public class AudioResource : BaseResource
    {
        public int PreloadCount = 1;

        public AudioResource(string path, int preloadCount = 1, string name = "") : base(path, name)
        {
            this.PreloadCount = preloadCount;
        }
    }
}
