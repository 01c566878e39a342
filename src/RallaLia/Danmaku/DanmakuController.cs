using UnityEngine;
using Mivetix.Seldador;

namespace RallaLia.Danmaku
{
    // Voice comments. StarLinsten starts the launcher app's dictation and StopLinsten ends it; the
    // app sends what it heard to ListenMessage (UnitySendMessage to this object, which Singleton
    // names DanmakuController), and each result goes to the current comment room as a comment.
    // The comments the room pushes (its own too) show in the chat bubble below this object.
    public class DanmakuController : Singleton<DanmakuController>
    {
        public UINotifyChat chat;

        void Awake()
        {
            RoomModel.Instance.OnBarrageReceive(OnBarrage);
        }

        // Leaving the player leaves its comment room.
        void OnDestroy()
        {
            RoomModel.Instance.ExitRoom();
        }

        public void StarLinsten()
        {
            PluginInterface.StartLinsten();
        }

        public void StopLinsten()
        {
            PluginInterface.StopLinsten();
        }

        // Results may still come in after StopLinsten. An empty result (nothing heard) sends nothing.
        private void ListenMessage(string message)
        {
            Debug.LogFormat("听写结果:{0}", message);
            if (!string.IsNullOrEmpty(message))
            {
                RoomModel.Instance.SendBarrage(message, null);
            }
        }

        // A controller made by Instance alone (no bubble of the player's) only logs the comment.
        private void OnBarrage(BarrageData data)
        {
            Debug.Log("弹幕: " + data.Message);
            if (chat != null)
            {
                DanmakuReceiveData message = new DanmakuReceiveData();
                message.comments = data.Message;
                chat.Notify(Vector3.zero, message, false);
            }
        }
    }
}
