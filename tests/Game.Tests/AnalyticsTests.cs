/*
 * Collects the analytics records that three host sessions post to the log server into one list,
 * then checks chosen fields of each event by its eventId. Each session's records are copied out of
 * its server state before the session is disposed, so later lookups see all three runs. A second
 * test turns on the screen console, writes a plain log and an error, and reads the newest log file
 * and the drawn labels.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using GamesMedia.Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The analytics records posted to the log server, and the file log with its on-screen console.
    public class AnalyticsTests
    {
        // A click on the home page's search button; in a second run the launcher app starts a video
        // (VRApplication's key A message) and the player logs it, then the senders as the catalog,
        // redeem, drama and payment screens call them; in a third the player logs a clip's playback.
        [Fact]
        public void RecordsReachTheServerWithTheirPageAndEventFields()
        {
            // Shared by all three sessions; Field and the final Contains search this whole list,
            // not one session's records.
            var records = new List<JsonElement>();
            using (HostSession s = HostSession.Start())
            {
                s.Execute("msg StartScene^startScene");
                s.Execute("wait 5");
                s.Execute("click VRPlayer/ViewRoot/MainView/m_SearchBtn");
                // Waits for at least one record within the 5f limit; without it the search click's
                // record could arrive after the session is disposed.
                Assert.True(EngineLoop.RunUntil(() => s.Server.State.AnalyticsLogs.Count >= 1, 5f));
                records.AddRange(s.Server.State.AnalyticsLogs);
            }
            using (HostSession s = HostSession.Start())
            {
                s.Execute("wait 2");
                s.Execute("key A");
                s.Execute("wait 1");
                ActivityLogMgr logs = ActivityLogMgr.Instance;
                logs.SubScribeClickLog(new PagePerStruct { topicPageId = "t1", topicName = "Topic" });
                logs.PackageClickLog(new PagePerStruct { currentPageId = "topic", nextPageId = "videoDetails", topicPageId = "t1", vedioSid = "v1" });
                logs.DownloadAndGetLog(new PagePerStruct { currentPageId = "videoDetails", nextPageId = "videoDetails", vedioSid = "v2" }, "download_click");
                logs.LiveScanAndPrevueLog(new PagePerStruct { topicPageId = "t2", isChargeable = "1", duration = "12" }, "browse_duration");
                logs.ExchangeSelectLog(new PagePerStruct { eventType = "live", eventID = "c1", currentPageId = "convertDetail" }, "convert");
                logs.InteractSelectLog(new PagePerStruct { vedioSid = "n2", topicPageId = "d1" });
                logs.OpenPaymentLog(new VoucherStruct { voucherId = "p1", voucherName = "Pack", voucherType = "2" });
                // Eight is the player's startplay record from key A plus one record for each of
                // the seven sender calls above.
                Assert.True(EngineLoop.RunUntil(() => s.Server.State.AnalyticsLogs.Count >= 8, 5f));
                records.AddRange(s.Server.State.AnalyticsLogs);
            }
            // The launcher app plays a clip and pauses, goes on and seeks near its end (the decoder
            // buffers there); the clip ends.
            APPMessageOperate.mInstance = null;
            using (HostSession s = HostSession.Start())
            {
                s.Execute("wait 1");
                // The MediaInfo JSON gives the clip the sid v9, which is the videoSid the pause,
                // endbuffer and endplay records are checked against below.
                s.Execute("msg StartScene^startPlayer^MediaInfo^{\"movieFormat\":\"2D\",\"movieMode\":\"NORMAL\",\"movieQuality\":\"SD\",\"movieSource\":\"MOGU\",\"progress\":0,\"sid\":\"v9\",\"title\":\"Clip\",\"videoType\":\"movie\",\"path\":[{\"bittype\":\"SD\",\"url\":\"http://cdn.example.com/media/vod/clip_30s.mp4\",\"renderType\":\"2D\"}]}");
                s.Execute("wait 2");
                s.Execute("msg APP_PAUSE^x");
                s.Execute("msg APP_STARTPLAY^x");
                // The 28000 passed here is what the startbuffer record is expected to carry as its
                // position.
                s.Execute("msg APP_CHANGEPROGRESS^28000");
                s.Execute("wait 3");
                // Waits on the v9 endplay record itself, because it is posted only once the clip
                // ends, after the pause, continue and buffer records.
                Assert.True(EngineLoop.RunUntil(() => s.Server.State.AnalyticsLogs.Any(r => r.GetProperty("logInfo").GetProperty("eventId").GetString() == "endplay"
                    && r.GetProperty("logInfo").GetProperty("pageProperties").GetProperty("videoSid").GetString() == "v9"), 5f));
                records.AddRange(s.Server.State.AnalyticsLogs);
            }
            // Reads key from the first record whose logInfo.eventId matches; a null part reads it
            // from logInfo itself, and ToString lets numbers compare as text. First throws when no
            // record has that eventId, which fails the test.
            string Field(string eventId, string part, string key)
            {
                JsonElement log = records.Select(r => r.GetProperty("logInfo")).First(r => r.GetProperty("eventId").GetString() == eventId);
                return (part == null ? log : log.GetProperty(part)).GetProperty(key).ToString();
            }
            // startplay and interact_select both report this sid as videoSid; interact_select was
            // passed vedioSid "n2", which appears as currentDramaId instead.
            const string sid = "ee22eb0b792a4e508444a19ca82fd7a4";
            Assert.Equal("SearchClick", Field("SearchClick", null, "eventId"));
            Assert.Equal(sid, Field("startplay", "pageProperties", "videoSid"));
            Assert.Equal("fromapp", Field("startplay", "eventProperties", "openWay"));
            Assert.Equal("Topic", Field("subscribe_click", "pageProperties", "topicName"));
            Assert.Equal("videoDetails", Field("onClick_view", null, "nextPageId"));
            Assert.Equal("v1", Field("onClick_view", "eventProperties", "videoSid"));
            Assert.Equal("v2", Field("download_click", "pageProperties", "videoSid"));
            Assert.Equal("12", Field("browse_duration", "eventProperties", "duration"));
            Assert.Equal("c1", Field("convert", "eventProperties", "eventID"));
            Assert.Equal(sid, Field("interact_select", "pageProperties", "videoSid"));
            Assert.Equal("n2", Field("interact_select", "pageProperties", "currentDramaId"));
            // The VoucherStruct set no page, so payDetails comes from the sender itself.
            Assert.Equal("payDetails", Field("pay_open", null, "currentPageId"));
            Assert.Equal("2", Field("pay_open", "eventProperties", "voucherType"));
            Assert.Equal("v9", Field("pause", "pageProperties", "videoSid"));
            Assert.Equal("continue", Field("continue", "eventProperties", "actionType"));
            Assert.Equal("28000", Field("startbuffer", "eventProperties", "position"));
            Assert.Equal("v9", Field("endbuffer", "pageProperties", "videoSid"));
            // Checks any endplay record, not the first, so both its videoSid v9 and its exitType
            // selfend must match on the same record.
            Assert.Contains(records.Select(r => r.GetProperty("logInfo")), r => r.GetProperty("eventId").GetString() == "endplay"
                && r.GetProperty("pageProperties").GetProperty("videoSid").GetString() == "v9" && r.GetProperty("eventProperties").GetProperty("exitType").GetString() == "selfend");
        }

        // VRApplication.InitLog's file log keeps errors (not plain logs) in Log/log_<time>.txt, and
        // with ToScreen set the console lists them.
        [Fact]
        public void ErrorsGoToTheLogFileAndTheScreenConsole()
        {
            // ToScreen is static, so the finally block sets it back even when an assertion fails,
            // keeping the console off for other tests.
            LogDebug.ToScreen = true;
            try
            {
                using (HostSession s = HostSession.Start())
                {
                    Debug.Log("plain line");
                    Debug.LogError("broken thing");
                    s.Execute("frames 1");
                    // Takes the most recently written log_*.txt, since earlier sessions may have
                    // left other log files in the same folder.
                    string file = new DirectoryInfo(Application.persistentDataPath + "/Log").GetFiles("log_*.txt").OrderBy(f => f.LastWriteTime).Last().FullName;
                    string text = File.ReadAllText(file);
                    Assert.Contains("Error: broken thing", text);
                    Assert.DoesNotContain("plain line", text);
                    // StartsWith allows the console label to carry more text after the error
                    // message.
                    Assert.Contains(GUILayout.Labels, l => l.StartsWith("broken thing"));
                }
            }
            finally
            {
                LogDebug.ToScreen = false;
            }
        }
    }
}
