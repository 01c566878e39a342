/*
 * Builds the event-property dictionary for one player event, choosing fields by the eventID string
 * and reading, and in places resetting, timing state held on the MovieMgr singleton. A "startplay"
 * reports the time since startTime_ and restarts it, "pause" stamps a shared static time that a
 * later "continue" measures against, and "endplay" closes any open buffer intervals, reports play
 * time net of accumulated buffering and clears the accumulators. Play mode, total time, buffer
 * data and bitrate are added according to the video's source and the event, so calls must follow
 * the playback order for the durations to mean anything.
 */
using System;
using Google.ProtocolBuffers.DescriptorProtos;
using System.Collections.Generic;
using UnityEngine;

public class MovieEventProperty : EventProperty
{
    public string actionType;
    public string startPlayDuration;
    public string position;
    public string openWay;

    public int duration;
    public string playMode;
    public string exitType;

    /// <summary>
    /// Static, so all instances share it; it is set on each "pause" and read by the next
    /// "continue", and it holds DateTime.MinValue until the first pause.
    /// </summary>
    static DateTime pauseTime_;
    public override Dictionary<string, object> Build(string eventID)
    {
        // Cached once at the start; the branches below also read MovieMgr.Instance directly.
        UsageData ud = MovieMgr.Instance.CurrentUserData;
        PlaySetting ps = MovieMgr.Instance.CurrentPlaySetting;

        Dictionary<string, object> eventProperty = new Dictionary<string, object>();
        // Every event carries its own id as actionType, whatever other fields follow.
        eventProperty["actionType"] = eventID;
        if (eventID == "startplay")
        {
            // Milliseconds since startTime_, rounded by the "0" format to a whole-number string,
            // so 1234.6 ms gives "1235". startTime_ is then reset so the live endplay duration
            // counts from this start.
            double time = (DateTime.Now - MovieMgr.Instance.startTime_).TotalMilliseconds;
            eventProperty["startPlayDuration"] = time.ToString("0");
            MovieMgr.Instance.startTime_ = DateTime.Now;

            if (ps.FromApp)
            {
                eventProperty["openWay"] = "fromapp";
            }
        }
        if (eventID == "startplay" || eventID == "pause" || eventID == "startbuffer" || eventID == "lowbitrate")
        {
            float pcurT = MovieMgr.Instance.CurrentPlaySetting.CurrentProgress;
            // A progress below 1 is taken as a fraction of the movie length, so 0.25 of 3600 gives
            // "900". A value of 1 or more is stored unscaled, as a float rather than a string.
            if (pcurT < 1)
            {

                eventProperty["position"] = (MovieMgr.Instance.CurrentPlaySetting.CurrentProgress * Singleton_Des<CinemaPlayer>.Instance.MovieLength).ToString("0");
            }
            else
            {
                eventProperty["position"] = pcurT;
            }
        }
        else if (eventID == "endplay")
        {
            if (MovieMgr.Instance.CurrentUserData.CurrentVideoDetail.IsInteractShow)
            {


                // Each of the three buffer stamps uses DateTime.MinValue to mean no interval is
                // open. An open one adds its elapsed milliseconds to Interact_AddUpTime and is
                // then cleared, so it is never counted twice.
                if (MovieMgr.Instance.Interact_StartBufferTime != DateTime.MinValue)
                {

                    MovieMgr.Instance.Interact_AddUpTime += (DateTime.Now - MovieMgr.Instance.Interact_StartBufferTime).TotalMilliseconds;
                    Debug.LogError("MovieMgr.Instance.Interact_AddUpTime0 =" + MovieMgr.Instance.Interact_AddUpTime);
                    MovieMgr.Instance.Interact_StartBufferTime = DateTime.MinValue;

                }
                if (MovieMgr.Instance.Interact_StartBufferTimePause != DateTime.MinValue)
                {

                    MovieMgr.Instance.Interact_AddUpTime += (DateTime.Now - MovieMgr.Instance.Interact_StartBufferTimePause).TotalMilliseconds;
                    Debug.LogError("MovieMgr.Instance.Interact_AddUpTime1 =" + MovieMgr.Instance.Interact_AddUpTime);
                    MovieMgr.Instance.Interact_StartBufferTimePause = DateTime.MinValue;
                }
                if (MovieMgr.Instance.Interact_StartBufferTimeSwitch != DateTime.MinValue)
                {
                    MovieMgr.Instance.Interact_AddUpTime += (DateTime.Now - MovieMgr.Instance.Interact_StartBufferTimeSwitch).TotalMilliseconds;
                    Debug.LogError("MovieMgr.Instance.Interact_AddUpTime111 =" + MovieMgr.Instance.Interact_AddUpTime);
                    MovieMgr.Instance.Interact_StartBufferTimeSwitch = DateTime.MinValue;
                }



                //暂时做助理用 真正时间要以发送 发送Interact_StartTime结束后的时间减去 Interact_AddUpTime
                var dd = (DateTime.Now - MovieMgr.Instance.Interact_StartTime).TotalMilliseconds - MovieMgr.Instance.Interact_AddUpTime;
                Debug.LogError("MovieMgr.Instance.Interact_StartTime0 =" + MovieMgr.Instance.Interact_StartTime);
                Debug.LogError("DateTime.Now - MovieMgr.Instance.startTime_" + (DateTime.Now - MovieMgr.Instance.Interact_StartTime).TotalMilliseconds);
                Debug.LogError("MovieMgr.Instance.Interact_AddUpTime" + MovieMgr.Instance.Interact_AddUpTime);
                Debug.LogError("dd =" + dd);
                // Interactive duration is the time since Interact_StartTime less the accumulated
                // buffering, so 60000 ms minus 5000 ms gives "55000". The accumulator and
                // IsInSameInteract are reset afterwards.
                eventProperty["duration"] = dd.ToString("0");
                MovieMgr.Instance.Interact_AddUpTime = 0;
                MovieMgr.Instance.IsInSameInteract = false;
            }
            else if (MovieMgr.Instance.CurrentPlaySetting.CurrentSourceMode == SourceMode.SM_LIVE)
            {
                // Live streams close an open bufferTime interval into LiveBufferTime, then report
                // the time since startTime_ (restarted by startplay) less that total.
                if (MovieMgr.Instance.bufferTime != DateTime.MinValue)
                {

                    MovieMgr.Instance.LiveBufferTime += (DateTime.Now - MovieMgr.Instance.bufferTime).TotalMilliseconds;
                    Debug.LogError("LiveBufferTime0" + MovieMgr.Instance.LiveBufferTime);
                    MovieMgr.Instance.bufferTime = DateTime.MinValue;
                }
                var dd = (DateTime.Now - MovieMgr.Instance.startTime_).TotalMilliseconds - MovieMgr.Instance.LiveBufferTime;
                Debug.Log(" MovieMgr.Instance.startTime_1 =" + MovieMgr.Instance.startTime_);
                Debug.LogError("DateTime.Now - MovieMgr.Instance.startTime_" + (DateTime.Now - MovieMgr.Instance.startTime_).TotalMilliseconds);
                Debug.LogError("MovieMgr.Instance.LiveBufferTime" + MovieMgr.Instance.LiveBufferTime);
                Debug.LogError("dd" + dd);
                eventProperty["duration"] = dd.ToString("0");
            }
            else
            {
                // Other sources close the same three buffer stamps as the interactive case but
                // measure from PanoStartTime, which is restarted here along with the accumulator
                // for the next period.
                if (MovieMgr.Instance.Interact_StartBufferTime != DateTime.MinValue)
                {

                    MovieMgr.Instance.Interact_AddUpTime += (DateTime.Now - MovieMgr.Instance.Interact_StartBufferTime).TotalMilliseconds;
                    Debug.LogError("MovieMgr.Instance.Interact_AddUpTime0 =" + MovieMgr.Instance.Interact_AddUpTime);
                    MovieMgr.Instance.Interact_StartBufferTime = DateTime.MinValue;

                }
                if (MovieMgr.Instance.Interact_StartBufferTimePause != DateTime.MinValue)
                {

                    MovieMgr.Instance.Interact_AddUpTime += (DateTime.Now - MovieMgr.Instance.Interact_StartBufferTimePause).TotalMilliseconds;
                    Debug.LogError("MovieMgr.Instance.Interact_AddUpTime1 =" + MovieMgr.Instance.Interact_AddUpTime);
                    MovieMgr.Instance.Interact_StartBufferTimePause = DateTime.MinValue;
                }
                if (MovieMgr.Instance.Interact_StartBufferTimeSwitch != DateTime.MinValue)
                {
                    MovieMgr.Instance.Interact_AddUpTime += (DateTime.Now - MovieMgr.Instance.Interact_StartBufferTimeSwitch).TotalMilliseconds;
                    Debug.LogError("MovieMgr.Instance.Interact_AddUpTime111 =" + MovieMgr.Instance.Interact_AddUpTime);
                    MovieMgr.Instance.Interact_StartBufferTimeSwitch = DateTime.MinValue;
                }
                var dd = (DateTime.Now - MovieMgr.Instance.PanoStartTime).TotalMilliseconds - MovieMgr.Instance.Interact_AddUpTime;
                Debug.LogError("MovieMgr.Instance.PanoStartTime =" + MovieMgr.Instance.PanoStartTime);
                Debug.LogError("DateTime.Now - MovieMgr.Instance.PanoStartTime" + (DateTime.Now - MovieMgr.Instance.PanoStartTime).TotalMilliseconds);
                Debug.LogError("MovieMgr.Instance.Interact_AddUpTime" + MovieMgr.Instance.Interact_AddUpTime);
                Debug.LogError("dd =" + dd);
                eventProperty["duration"] = dd.ToString("0");
                MovieMgr.Instance.PanoStartTime = DateTime.Now;
                MovieMgr.Instance.Interact_AddUpTime = 0;
            }

            // The exit is reported as an error, with the user data's error code appended, only
            // when the no-error mask is absent and HasOtherMask is true for the destroy mask;
            // every other endplay is "selfend".
            if (!MovieException.Instance.HasMask(ErrorInfo.EI_NOERROR) && MovieException.Instance.HasOtherMask(ErrorInfo.EI_DESTROY))
            {
                eventProperty["exitType"] = "startplayerror  " + ud.ErrorCode.ToString();
            }
            else
            {
                eventProperty["exitType"] = "selfend";
            }
        }
        // Local files describe the format from the play setting; Evsaza videos use the first
        // media's format, which the VR block below may replace.
        if (ud.CurrentVideoDetail.VideoFrom == VideoFrom.Evsaza || ud.CurrentVideoDetail.VideoFrom == VideoFrom.Local)
        {
            if (ud.CurrentVideoDetail.VideoFrom == VideoFrom.Local)
                eventProperty["playMode"] = MovieHelper.GetFormatDescription(ps.CurrentFormatMode, ps.CurrentSpaceMode);
            else
                eventProperty["playMode"] = ud.CurrentVideoDetail.Medias[0].Format;
        }
        //针对VR视频在分辨率特殊情况下，case单其播放时format会发生变化的问题
        if (ud.CurrentVideoDetail.VideoFrom == VideoFrom.Evsaza
            && SynSingleton<MovieMgr>.Instance.CurrentUserData.CurrentVideoType == "VR")
        {
            // For Evsaza VR videos, playMode is overwritten with the last media's format. At
            // quality "SDA" or "SDB" the suffix "_OCTAHEDRAL" is appended unless already present,
            // so "F" becomes "F_OCTAHEDRAL".
            if (SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.CurrentQuality.Equals("SDA")
                || SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.CurrentQuality.Equals("SDB"))
            {
                // Takes the last entry of Medias, so Medias must not be empty here.
                VideoDetail.Media temp = SynSingleton<MovieMgr>.Instance.CurrentUserData.CurrentVideoDetail.Medias[SynSingleton<MovieMgr>.Instance.CurrentUserData.CurrentVideoDetail.Medias.Count - 1];
                string temp_format = temp.Format;
                if (!temp_format.Contains("_OCTAHEDRAL"))
                {
                    temp_format += "_OCTAHEDRAL";
                }
                eventProperty["playMode"] = temp_format;
            }
            else
            {
                eventProperty["playMode"] = SynSingleton<MovieMgr>.Instance.CurrentUserData.CurrentVideoDetail.Medias[SynSingleton<MovieMgr>.Instance.CurrentUserData.CurrentVideoDetail.Medias.Count - 1].Format;
            }
        }


        if (ud.CurrentVideoDetail.IsInteractShow)
        {
            // Length is parsed as an integer, multiplied by 1000 and stored as a string, so "90"
            // gives "90000"; a non-numeric Length makes int.Parse throw.
            eventProperty["totalTime"] = int.Parse(ud.CurrentVideoDetail.Length) * 1000 + string.Empty;
        }
        if (eventID == "endbuffer")
        {
            // bufferData is NetTraffic / 1000 and duration is bufferTime cast to int, both taken
            // from the user data.
            eventProperty["bufferData"] = SynSingleton<MovieMgr>.Instance.CurrentUserData.NetTraffic / 1000;
            eventProperty["duration"] = (int)ud.bufferTime;

        }
        if (eventID == "pause")
        {
            pauseTime_ = DateTime.Now;
        }
        if (eventID == "continue")
        {
            // Milliseconds since the last "pause", truncated to int by the cast.
            eventProperty["duration"] = (int)(DateTime.Now - pauseTime_).TotalMilliseconds;
        }
        if (eventID == "lowbitrate")
        {
            // bitrate holds decodeFrameRate cast to int.
            eventProperty["bitrate"] = (int)ud.decodeFrameRate;
        }

        return eventProperty;
    }
}
