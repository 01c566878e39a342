// Stand-in for the movie-texture plugin's MediaPlayerCtrl (outside code, not the plugin): "plays" a media
// file on game time and shows a blank texture on the target materials. Only the members the game scripts
// call. A media file starts with one text line "VRMEDIA duration=<ms> rate=<bytes a second>" padded to
// HeaderSize bytes, and the stream's bytes follow at that rate (stubs/Server/Routes/MediaRoutes.cs makes
// them); duration 0 is a live stream, which never ends. http(s) media are read by Range requests: the
// header first, then the stream a chunk ahead of the position; when the position reaches the end of what
// has come, the player buffers. file://, streamasset:// and plain paths are local files; a missing one, or
// one that is not such a media file, plays as a blank placeholder of PlaceholderLength.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    public enum MEDIAPLAYER_STATE { NOT_READY, READY, END, PLAYING, PAUSED, STOPPED, ERROR }

    public const int HeaderSize = 256;
    public const int PlaceholderLength = 10000;
    // Each Range request asks for this many ms of the stream, once less than PrefetchLength is left.
    const int ChunkLength = 10000;
    const int PrefetchLength = 3000;

    // The objects whose renderer's material shows the video (_MainTex).
    public GameObject[] m_TargetMaterial = new GameObject[0];
    // Play as soon as the media is prepared.
    public bool m_bAutoPlay;
    // The plugin's hardware decoding on Rockchip boards; there is nothing to choose here.
    public bool m_bSupportRockchip;

    public Action OnReady;
    public Action OnVideoFirstFrameReady;
    public Action OnEnd;
    public Action OnBufferingStart;
    public Action OnBufferingEnd;
    public Action<string> OnVideoError;

    MEDIAPLAYER_STATE state = MEDIAPLAYER_STATE.NOT_READY;
    string url;
    bool remote;
    int duration, rate;
    // The position in ms, and the end of the stream fetched from it (remote media).
    float position;
    int bufferedTo;
    // The header (requestTo -1) or the chunk up to requestTo in flight.
    WWW request;
    int requestTo;
    bool buffering, firstFrame;
    Texture2D texture;

    public void Load(string strFileName)
    {
        UnLoad();
        url = strFileName;
        remote = url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
        if (remote)
        {
            Fetch(0, HeaderSize - 1, -1);
            return;
        }
        string path = LocalPath(url);
        if (!ReadHeader(File.Exists(path) ? Head(path) : null))
        {
            Debug.LogWarning("MediaPlayerCtrl: no media file at " + path + ", a blank placeholder plays");
            duration = PlaceholderLength;
        }
        Prepared();
    }

    public void Play()
    {
        if (state == MEDIAPLAYER_STATE.READY || state == MEDIAPLAYER_STATE.PAUSED || state == MEDIAPLAYER_STATE.STOPPED || state == MEDIAPLAYER_STATE.END)
        {
            if (state == MEDIAPLAYER_STATE.END || state == MEDIAPLAYER_STATE.STOPPED) SeekTo(0);
            state = MEDIAPLAYER_STATE.PLAYING;
        }
    }

    public void Pause()
    {
        if (state == MEDIAPLAYER_STATE.PLAYING) state = MEDIAPLAYER_STATE.PAUSED;
    }

    public void Stop()
    {
        if (state == MEDIAPLAYER_STATE.NOT_READY || state == MEDIAPLAYER_STATE.ERROR) return;
        // The position stays readable until the next Load; Play starts again from 0.
        SeekTo((int)position);
        state = MEDIAPLAYER_STATE.STOPPED;
    }

    public void UnLoad()
    {
        if (request != null) request.Dispose();
        request = null;
        state = MEDIAPLAYER_STATE.NOT_READY;
        url = null;
        duration = rate = bufferedTo = 0;
        position = 0f;
        buffering = firstFrame = false;
    }

    // A position past the end is the end; a live stream goes on from wherever it is asked.
    public void SeekTo(int iSeek)
    {
        position = Mathf.Clamp(iSeek, 0, duration > 0 ? duration : Math.Max(iSeek, 0));
        if (remote && request != null && requestTo >= 0)
        {
            request.Dispose();
            request = null;
        }
        bufferedTo = (int)position;
    }

    public int GetSeekPosition() { return (int)position; }

    public int GetDuration() { return duration; }

    public MEDIAPLAYER_STATE GetCurrentState() { return state; }

    public Texture2D GetVideoTexture() { return texture; }

    void Update()
    {
        if (request != null && request.isDone) Received();
        if (firstFrame) ShowTexture();
        if (state != MEDIAPLAYER_STATE.PLAYING) return;
        if (remote && duration > 0)
        {
            if (request == null && bufferedTo < duration && bufferedTo - position < PrefetchLength)
                Fetch(Offset(bufferedTo), Offset(Math.Min(bufferedTo + ChunkLength, duration)) - 1, Math.Min(bufferedTo + ChunkLength, duration));
            // Nothing fetched at the position yet: wait for it (before the first frame, that is preparing).
            if (position >= bufferedTo)
            {
                if (!buffering && firstFrame)
                {
                    buffering = true;
                    if (OnBufferingStart != null) OnBufferingStart();
                }
                return;
            }
        }
        if (!firstFrame)
        {
            firstFrame = true;
            ShowTexture();
            if (OnVideoFirstFrameReady != null) OnVideoFirstFrameReady();
        }
        position += Time.deltaTime * 1000f;
        if (duration > 0 && position >= duration)
        {
            position = duration;
            state = MEDIAPLAYER_STATE.END;
            if (OnEnd != null) OnEnd();
        }
    }

    void OnDestroy()
    {
        if (request != null) request.Dispose();
    }

    void Prepared()
    {
        state = MEDIAPLAYER_STATE.READY;
        if (texture == null) texture = new Texture2D(4, 4) { name = "VideoTexture" };
        if (OnReady != null) OnReady();
        if (m_bAutoPlay) Play();
    }

    void Received()
    {
        WWW done = request;
        request = null;
        if (!string.IsNullOrEmpty(done.error))
        {
            state = MEDIAPLAYER_STATE.ERROR;
            if (OnVideoError != null) OnVideoError(done.error);
            return;
        }
        if (requestTo < 0)
        {
            if (ReadHeader(done.bytes))
            {
                Prepared();
                return;
            }
            state = MEDIAPLAYER_STATE.ERROR;
            if (OnVideoError != null) OnVideoError("not a media file: " + url);
            return;
        }
        bufferedTo = requestTo;
        if (buffering)
        {
            buffering = false;
            if (OnBufferingEnd != null) OnBufferingEnd();
        }
    }

    void Fetch(long from, long to, int endMs)
    {
        var headers = new Dictionary<string, string>();
        headers["Range"] = "bytes=" + from + "-" + to;
        request = new WWW(url, null, headers);
        requestTo = endMs;
    }

    long Offset(int ms) { return HeaderSize + (long)ms * rate / 1000; }

    void ShowTexture()
    {
        foreach (GameObject target in m_TargetMaterial)
        {
            // A target of a room that has been left is gone.
            if (target == null) continue;
            Renderer r = target.GetComponent<Renderer>();
            if (r != null && r.material.mainTexture != texture) r.material.mainTexture = texture;
        }
    }

    // "VRMEDIA duration=<ms> rate=<bytes a second>"; false when the bytes do not start so.
    bool ReadHeader(byte[] head)
    {
        if (head == null) return false;
        string line = Encoding.ASCII.GetString(head).Split('\n')[0].Trim();
        string[] parts = line.Split(' ');
        if (parts[0] != "VRMEDIA") return false;
        int d = -1, r = 0;
        for (int i = 1; i < parts.Length; i++)
        {
            string[] kv = parts[i].Split('=');
            if (kv.Length != 2) continue;
            if (kv[0] == "duration") int.TryParse(kv[1], out d);
            else if (kv[0] == "rate") int.TryParse(kv[1], out r);
        }
        if (d < 0 || r <= 0) return false;
        duration = d;
        rate = r;
        return true;
    }

    static byte[] Head(string path)
    {
        using (FileStream f = File.OpenRead(path))
        {
            var head = new byte[Math.Min(HeaderSize, f.Length)];
            int n = 0;
            while (n < head.Length) n += f.Read(head, n, head.Length - n);
            return head;
        }
    }

    static string LocalPath(string address)
    {
        if (address.StartsWith("streamasset://", StringComparison.OrdinalIgnoreCase))
            return Path.Combine(Application.streamingAssetsPath, address.Substring("streamasset://".Length));
        if (address.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) return new Uri(address).LocalPath;
        return address;
    }
}
