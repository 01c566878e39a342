using UnityEngine;
using Mivetix.Seldador;

namespace RallaLia.Danmaku
{
    /// <summary>
    /// Voice comments. StarLinsten starts the launcher app's dictation and StopLinsten ends it; the
    /// app sends what it heard to ListenMessage (UnitySendMessage to this object, which Singleton
    /// names DanmakuController), and each result goes to the current comment room as a comment.
    /// </summary>
    public class DanmakuController : Singleton<DanmakuController>
    {
        public void StarLinsten()
        {
            PluginInterface.StartLinsten();
        }

        public void StopLinsten()
        {
            PluginInterface.StopLinsten();
        }

        /// <summary>
        /// Results may still come in after StopLinsten. An empty result (nothing heard) sends nothing.
        /// </summary>
        private void ListenMessage(string message)
        {
            Debug.LogFormat("听写结果:{0}", message);
            if (!string.IsNullOrEmpty(message))
            {
                RoomModel.Instance.SendBarrage(message, null);
            }
        }
    }
}
