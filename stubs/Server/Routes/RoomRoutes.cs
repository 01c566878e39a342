// Server stand-in (not the real backend): the Zennerix comment service: its users, the video rooms, their comments and the rooms' message sockets.
using System.Collections.Generic;
using System.Net.WebSockets;
using System.Text.Json;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GamesMedia.Server.Routes
{
    public static class RoomRoutes
    {
        // A room's message service is "<roomid>.msg.example:3000". The client's socket.io stand-in
        // reaches it through GAME_SERVER, as every web request, with that address in X-Original-Host.
        const string MsgDomain = ".msg.example";
        const int MsgPort = 3000;

        public static void Map(WebApplication app, ServerState state)
        {
            app.UseWebSockets();
            CancellationToken stopping = app.Lifetime.ApplicationStopping;
            // One push at a time: a socket takes one send at a time.
            SemaphoreSlim pushGate = new SemaphoreSlim(1);

            // UserModel.GetUserInfo for a device without login: device_id, model, sign (not checked).
            app.MapGet("/user/guest_auth", async (HttpRequest request) =>
            {
                RequestFields fields = await RequestFields.ReadAsync(request);
                string device = fields.Get("device_id");
                if (device.Length == 0) return Results.BadRequest("device_id missing");
                return Reply.Body(new { uid = "guest_" + device, nickname = "游客", guest = true });
            });

            // UserModel.GetUserInfo after login: also the account service's accesstoken.
            app.MapGet("/user/auth", async (HttpRequest request) =>
            {
                RequestFields fields = await RequestFields.ReadAsync(request);
                UserRecord user = state.UserByAccessToken(fields.Get("accesstoken"));
                if (user == null) return Results.Json(new { error = "accesstoken invalid" }, Reply.Json, statusCode: 401);
                if (fields.Get("device_id").Length == 0) return Results.BadRequest("device_id missing");
                return Reply.Body(new { uid = user.UserId.ToString(), nickname = user.Nickname, guest = false });
            });

            // RoomModel.EnterRoomVideo: type, sid, title. The same video always gets the same room.
            app.MapGet("/room/comein", async (HttpRequest request) =>
            {
                RequestFields fields = await RequestFields.ReadAsync(request);
                string sid = fields.Get("sid");
                if (sid.Length == 0) return Results.BadRequest("sid missing");
                string roomId = state.EnterRoom(fields.Get("type"), sid);
                return Reply.Body(new { room = new { roomid = roomId }, msg_service = new { host = roomId + MsgDomain, port = MsgPort } });
            });

            // RoomModel.SendBarrage: roomid, message. The comment goes to every socket in the room
            // (the sender's too) as a "danmaku" push, and comes back as the reply.
            app.MapPost("/room/danmaku", async (HttpRequest request) =>
            {
                RequestFields fields = await RequestFields.ReadAsync(request);
                string roomId = fields.Get("roomid"), message = fields.Get("message");
                if (!state.RoomExists(roomId)) return Results.NotFound("no room " + roomId);
                if (message.Length == 0) return Results.BadRequest("message missing");
                byte[] push = JsonSerializer.SerializeToUtf8Bytes(new Dictionary<string, object>
                {
                    ["event"] = "danmaku",
                    ["admin"] = false,
                    ["data"] = new { message }
                }, Reply.Json);
                await pushGate.WaitAsync();
                try
                {
                    foreach (WebSocket socket in state.RoomListeners(roomId))
                    {
                        try
                        {
                            await socket.SendAsync(push, WebSocketMessageType.Text, true, stopping);
                        }
                        catch (WebSocketException)
                        {
                            // The client went away; its handler drops it.
                        }
                    }
                }
                finally
                {
                    pushGate.Release();
                }
                return Reply.Body(new { message });
            });

            // A room's message socket (SocketManager.ConnectSocketIO); the room comes from the address.
            app.Map("/socket.io/", async (HttpContext context) =>
            {
                string host = context.Request.Headers["X-Original-Host"].ToString();
                if (host.Length == 0) host = context.Request.Host.Value ?? "";
                string roomId = host.Split('.')[0];
                if (!context.WebSockets.IsWebSocketRequest || !host.Contains(MsgDomain) || !state.RoomExists(roomId))
                {
                    context.Response.StatusCode = 404;
                    return;
                }
                using (WebSocket socket = await context.WebSockets.AcceptWebSocketAsync())
                {
                    state.AddRoomListener(roomId, socket);
                    try
                    {
                        // The client sends nothing but its close.
                        byte[] buffer = new byte[1024];
                        while ((await socket.ReceiveAsync(buffer, stopping)).MessageType != WebSocketMessageType.Close) { }
                        await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", stopping);
                    }
                    catch (WebSocketException)
                    {
                        // The client closed the connection without a close frame.
                    }
                    catch (System.OperationCanceledException)
                    {
                        // The server is stopping.
                    }
                    finally
                    {
                        state.RemoveRoomListener(roomId, socket);
                    }
                }
            });
        }
    }
}
