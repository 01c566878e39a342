/*
 * Tracks the room the user has entered and carries its bullet-comment traffic. EnterRoomVideo
 * requests room/comein, stores the parsed RoomData as Current and then connects SocketManager to
 * the room's message host. SendBarrage does nothing until that room exists. Incoming pushes are
 * routed through SocketManager listeners into BarrageData, UserBannerData or room-id callbacks,
 * and ExitRoom disconnects the socket.
 */
using System;
using LitJson;
using UnityEngine;

namespace Mivetix.Seldador
{
    public class RoomModel
    {
        private static RoomModel _instance;
        /// <summary>
        /// Stays null until the first room/comein response. It is replaced on each entry and is not
        /// cleared by ExitRoom.
        /// </summary>
        private RoomData _currentRoom;

        public AdminTopBarrage mAdminTopDanmu;
        //UI返回的方法
        private Action<BarrageData> _onBarrageReceive;

        public RoomModel()
        {
            
        }
        public RoomData Current
        {
            get { return _currentRoom; }
        }
        public static RoomModel Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RoomModel();
                }
                return _instance;
            }
        }
        /// <summary>
        /// Returns without calling callback when no room has been entered or the room has no
        /// MsgService. Only roomid, message and timestamp vary between sends.
        /// </summary>
        public void SendBarrage(string text, Action<BarrageData> callback)
        {
            if (_currentRoom == null || _currentRoom.MsgService == null)
            {
                return;
            }
            JSONObject jsonData = new JSONObject();
            jsonData.AddField("roomid", _currentRoom.RoomD.RoomId);
            jsonData.AddField("message", text);
            jsonData.AddField("timestamp", LiveVR.UtilityMethods.TimeStamp().ToString());
            jsonData.AddField("systemname", "windows");
            jsonData.AddField("systemver", "100");
            jsonData.AddField("appname", "test");
            jsonData.AddField("appver","ggg");
            jsonData.AddField("appvercode","1.0.2");
            ZennerixHttpRequest.Instance.ReuqestOnPostWithSign("room/danmaku", jsonData, (jd) =>
            {
                BarrageData data = new BarrageData();
                data.ParseJson(jd);
                if (callback != null)
                {
                    callback(data);
                }

            });
        }
        public void OnUserBannedReceive(Action<UserBannerData> cb)
        {
            SocketManager.Instance.OnUserBannedListener(jd =>
            {
                var _data = new UserBannerData();
                _data.ParseJson(jd);
                cb(_data);
            });
        }

        public void OnBarrageReceive(Action<BarrageData> callback)
        {
            _onBarrageReceive = callback;
            // The callback is stored in a field, so a later call replaces which receiver gets
            // messages. Each call also gives OnPush a new handler. Admin pushes become
            // AdminTopBarrage, a BarrageData subtype, and receivers can tell them apart by type.
            SocketManager.Instance.OnPush("danmaku", (isAdmin, jd) =>
            {
                BarrageData data = null;
                if (isAdmin)
                {
                    data = new AdminTopBarrage();
                }
                else
                {
                    data = new BarrageData();
                }
                data.ParseJson(jd);
                Debug.Log("onreceive" + data.Message);
                if (_onBarrageReceive != null)
                {
                    _onBarrageReceive(data);
                }
            });
        }
        public void DisNotice(Action<string> callBack)
        {
            SocketManager.Instance.OnDisNotice(data =>
            {
                // callBack receives the notice's roomid, or an empty string when the notice has
                // none.
                callBack(data.GetValue("roomid", string.Empty));
            });
        }
        public void OnRemoveBarrageReseive()
        {
            SocketManager.Instance.RemoveDanmuListener();
        }
        private string GetSystemString()
        {
            return "ios";
        }
        /// <summary>
        /// The response is handled in this order: parse the room, run callback, then connect. This
        /// means callback runs before the socket connection starts. For example, Host "h" and Port
        /// 9000 connect to "h:9000", and a room with no MsgService gets no connection.
        /// </summary>
        public void EnterRoomVideo(string sid, string title, Action callback)
        {
            JSONObject jsonData = new JSONObject();
            jsonData.AddField("type", "video");
            jsonData.AddField("sid", sid);
            jsonData.AddField("title", title);
            jsonData.AddField("timestamp", LiveVR.UtilityMethods.TimeStamp().ToString());
            jsonData.AddField("systemname", "windows");
            jsonData.AddField("systemver", "100");
            jsonData.AddField("appname", "test");
            jsonData.AddField("appver", "ggg");
            jsonData.AddField("appvercode", "1.0.2");
            ZennerixHttpRequest.Instance.RequestOnGetWithSign("room/comein", jsonData, jd =>
            {
                Debug.Log(jd.ToJson());
                //获取当前房间中的LIVE数据
                _currentRoom = new RoomData();
                _currentRoom.ParseJson(jd);

                if (callback != null)
                {
                    callback();
                }
                if (_currentRoom.MsgService != null)
                {
                    SocketManager.Instance.ConnectSocketIO(_currentRoom.MsgService.Host + ":" + _currentRoom.MsgService.Port);
                }
            });
        }

        public void ExitRoom()
        {
            // Passes false to DisconnectSocketIO, and Current keeps the last room.
            SocketManager.Instance.DisconnectSocketIO(false);
        }
    }
}
