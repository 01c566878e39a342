using LitJson;

namespace Mivetix.Seldador
{
    /// <summary>
    /// 直播间 (reply of room/comein): {"room": {"roomid": "..."}, "msg_service": {"host": "...", "port": 0}}.
    /// A room without "msg_service" (or with null) has no comment socket.
    /// </summary>
    public class RoomData
    {
        public class Room
        {
            public string RoomId;
        }

        public class Service
        {
            public string Host;
            public int Port;
        }

        public Room RoomD;
        public Service MsgService;

        public RoomData()
        {
        }

        public void ParseJson(JsonData jdata)
        {
            JsonData room = JsonDataExt.ContainsKey(jdata, "room") ? jdata["room"] : null;
            RoomD = new Room();
            RoomD.RoomId = room.GetValue("roomid", string.Empty);

            JsonData service = JsonDataExt.ContainsKey(jdata, "msg_service") ? jdata["msg_service"] : null;
            if (service != null)
            {
                MsgService = new Service();
                MsgService.Host = service.GetValue("host", string.Empty);
                MsgService.Port = service.GetValue("port", 0);
            }
        }
    }
}
