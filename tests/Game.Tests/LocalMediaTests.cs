using System;
using System.IO;
using GamesMedia.Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Local media and the offline cache, from the host start.
    public class LocalMediaTests
    {
        // The download worker runs in real time while frames run as fast as they go.
        static bool Until(Func<bool> done)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!done() && clock.Elapsed.TotalSeconds < 20) { EngineLoop.RunFrame(); System.Threading.Thread.Sleep(1); }
            return done();
        }

        [Fact]
        public void DownloadsRunOneAtATimeIntoTheStoreAndTheListSurvivesARestart()
        {
            using (HostSession session = HostSession.Start())
            {
                session.Execute("wait 1");
                string url = Environment.GetEnvironmentVariable("GAME_SERVER") + "/media/vod/film_90min.mp4";
                DownLoadManager manager = DownLoadManager.Instance;
                string real = null;
                manager.AnalysisUrl(false, url, u => real = u);
                session.Execute("frames 2");
                Assert.Equal(url, real);

                var heard = new System.Collections.Generic.List<string>();
                DownloadData first = manager.DownLoad(real, "film.mp4", "", "2D", "360_2D", "film0001");
                DownloadData second = manager.DownLoad(real.Replace("film_90min", "clip_30s"), "clip.mp4", "", "2D", "360_2D", "film0002");
                Assert.Same(first, manager.DownLoad(url, "film.mp4", "", "2D", "360_2D", "film0001"));
                first.AddStatuListener(s => heard.Add("first " + s));
                second.AddStatuListener(s => heard.Add("second " + s));
                bool both = false;
                Assert.True(Until(() => (both |= first.DType == DownloadStatu.Loading && second.DType == DownloadStatu.Loading) || second.DType == DownloadStatu.Complete));
                Assert.False(both);
                Assert.True(heard.IndexOf("first Loading") < heard.IndexOf("second Loading"));
                Assert.Equal(256 + 5400 * 100, new FileInfo(manager.StorePath + "/film.mp4").Length);
                Assert.False(File.Exists(manager.Temporarypath + "/film.mp4"));

                DownloadData third = manager.DownLoad(url, "film2.mp4", "", "2D", "360_2D", "film0003");
                DownloadData fourth = manager.DownLoad(url, "film3.mp4", "", "2D", "360_2D", "film0004");
                session.Execute("msg INTERNET_STATUS_CHANGED^changed^mobile");
                session.Execute("wait 1");
                Assert.Equal(new[] { DownloadStatu.Stop, DownloadStatu.Stop }, new[] { third.DType, fourth.DType });

                byte[] whole = File.ReadAllBytes(manager.StorePath + "/film.mp4");
                File.WriteAllBytes(manager.Temporarypath + "/film2.mp4", whole[..1000]);
                third.Start();
                Assert.True(Until(() => third.DType == DownloadStatu.Complete && File.Exists(manager.StorePath + "/film2.mp4")));
                Assert.Equal(whole, File.ReadAllBytes(manager.StorePath + "/film2.mp4"));
                manager.StoreInfo();
            }
            using (HostSession session = HostSession.Start())
            {
                session.Execute("wait 1");
                Assert.Equal(DownloadStatu.Complete, DownLoadManager.Instance.GetDownLoadDataByName("clip.mp4").DType);
                Assert.Equal(DownloadStatu.Stop, DownLoadManager.Instance.GetDownLoadDataByName("film3.mp4").DType);
                DownLoadManager.Instance.DeleteListItem(new System.Collections.Generic.List<DownloadData> { DownLoadManager.Instance.GetDownLoadDataByName("film.mp4") });
                Assert.Equal(3, DownLoadManager.Instance.GetDownloadingList().Count);
                Assert.False(File.Exists(DownLoadManager.Instance.StorePath + "/film.mp4"));
            }
        }

        [Fact]
        public void TheLocalMediaPageSwitchesBetweenItsTwoTabs()
        {
            using (HostSession session = HostSession.Start())
            {
                session.Execute("wait 2");
                session.Execute("msg StartScene^startScene");
                session.Execute("wait 8");
                var shown = new System.Collections.Generic.List<object>();
                NotificationCenter.GetInstance().AddObsever(NotificationDefine.ACTIVE_LOCALMEDIA_TOOGLE, o => shown.Add(o));
                session.Execute("call HomePageRightView HomePageRightView.OnLocalMedia");
                session.Execute("wait 1");
                LocalMediaManager page = EngineLoop.FindPath("LocalManager").GetComponent<LocalMediaManager>();
                Assert.True(page.CacheMediaPage.activeSelf && !page.LocalMediaPage.activeSelf);
                Assert.Equal(new object[] { true }, shown);
                page.Local.isOn = true;
                session.Execute("frames 2");
                Assert.True(page.LocalMediaPage.activeSelf && !page.CacheMediaPage.activeSelf && page.Cache.isOn == false);
                Assert.False(LocalDataCache.GetInstance.cacheButtonSelect);
                Assert.Equal(20, page.LocalText.fontSize);
                Assert.Equal(18, page.CacheText.fontSize);
                page.Cache.isOn = true;
                session.Execute("frames 2");
                Assert.True(page.CacheMediaPage.activeSelf && !page.LocalMediaPage.activeSelf);
            }
        }
    }
}
