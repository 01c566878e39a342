// Stand-in for the socket.io client behind the comment rooms (SocketManager), not the real library: one
// WebSocket to a room's message service, whose pushes reach the listeners on the engine's main thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LitJson;
using UnityEngine;

// The message service pushes one text frame per event: {"event": name, "admin": bool, "data": {...}}.
// As with the engine's web requests, with GAME_SERVER set the socket goes to that server
// (ws://GAME_SERVER/socket.io/) with the service's "host:port" in the header X-Original-Host.
public class SocketManager
{
    private static SocketManager instance;

    // One listener per event; a later registration replaces the earlier one.
    private readonly Dictionary<string, Action<bool, JsonData>> listeners = new Dictionary<string, Action<bool, JsonData>>();
    // Pushes taken off the socket, waiting for the next frame.
    private readonly Queue<Action> received = new Queue<Action>();
    private CancellationTokenSource cancel;
    // Set once the socket being opened is connected or has failed; the loop waits for it, as for a web request.
    private ManualResetEventSlim connecting;

    public static SocketManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SocketManager();
            }
            return instance;
        }
    }

    // The listener gets whether an admin sent the push, and its data.
    public void OnPush(string eventName, Action<bool, JsonData> listener)
    {
        listeners[eventName] = listener;
    }

    public void OnUserBannedListener(Action<JsonData> listener)
    {
        listeners["user-banned"] = (isAdmin, data) => listener(data);
    }

    // The service's notice that a room was closed; the data carries its "roomid".
    public void OnDisNotice(Action<JsonData> listener)
    {
        listeners["dis-notice"] = (isAdmin, data) => listener(data);
    }

    public void RemoveDanmuListener()
    {
        listeners.Remove("danmaku");
    }

    // Closes the current socket, then connects to "host:port" in the background. A failed connection
    // is logged as a warning; nothing retries it.
    public void ConnectSocketIO(string address)
    {
        DisconnectSocketIO(false);
        EngineLoop.BeforeFrame -= Deliver;
        EngineLoop.BeforeFrame += Deliver;
        CancellationTokenSource token = new CancellationTokenSource();
        cancel = token;
        ManualResetEventSlim opened = new ManualResetEventSlim();
        connecting = opened;
        Task.Run(() => Run(address, token.Token, opened));
    }

    // Closes the socket and drops the pushes not yet delivered; with removeListeners, every listener too.
    public void DisconnectSocketIO(bool removeListeners)
    {
        lock (received)
        {
            if (cancel != null)
            {
                cancel.Cancel();
                cancel = null;
            }
            received.Clear();
        }
        if (removeListeners)
        {
            listeners.Clear();
        }
    }

    private async Task Run(string address, CancellationToken token, ManualResetEventSlim opened)
    {
        using (ClientWebSocket socket = new ClientWebSocket())
        {
            try
            {
                string server = Environment.GetEnvironmentVariable("GAME_SERVER");
                string url = "ws://" + address + "/socket.io/";
                if (!string.IsNullOrEmpty(server))
                {
                    url = server.TrimEnd('/').Replace("https://", "wss://").Replace("http://", "ws://") + "/socket.io/";
                    socket.Options.SetRequestHeader("X-Original-Host", address);
                }
                await socket.ConnectAsync(new Uri(url), token);
                opened.Set();

                byte[] buffer = new byte[4096];
                MemoryStream frame = new MemoryStream();
                while (true)
                {
                    WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), token);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        Post(token, () => Debug.LogWarning("[SocketManager] " + address + " closed the socket"));
                        return;
                    }
                    frame.Write(buffer, 0, result.Count);
                    if (!result.EndOfMessage)
                    {
                        continue;
                    }
                    JsonData push = JsonMapper.ToObject(Encoding.UTF8.GetString(frame.ToArray()));
                    frame.SetLength(0);
                    Post(token, () => Dispatch((string)push["event"], (bool)push["admin"], push["data"]));
                }
            }
            catch (Exception e)
            {
                opened.Set();
                Post(token, () => Debug.LogWarning("[SocketManager] " + address + ": " + e.Message));
            }
        }
    }

    // Queues work for the main thread unless the socket has been closed meanwhile.
    private void Post(CancellationToken token, Action action)
    {
        lock (received)
        {
            if (!token.IsCancellationRequested)
            {
                received.Enqueue(action);
            }
        }
    }

    // On the main thread, before each frame.
    private void Deliver()
    {
        if (connecting != null)
        {
            connecting.Wait(TimeSpan.FromSeconds(10));
            connecting = null;
        }
        Action[] now;
        lock (received)
        {
            now = received.ToArray();
            received.Clear();
        }
        foreach (Action action in now)
        {
            action();
        }
    }

    // A listener's exception is logged as the engine logs a script's, and the other pushes still go out.
    private void Dispatch(string eventName, bool isAdmin, JsonData data)
    {
        Action<bool, JsonData> listener;
        if (listeners.TryGetValue(eventName, out listener))
        {
            try
            {
                listener(isAdmin, data);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
