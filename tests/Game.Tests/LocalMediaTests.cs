/*
 * Checks the local-media page, the device-video page and the downloads cache by driving a real
 * host session and reading the resulting components, files and notifications. Each test starts a
 * fresh session, prepares its own inputs, then asserts on what the UI and the managers show.
 * Device videos are written into the launcher's media folder by MediaFiles, which wipes the folder
 * first, so each call replaces the previous set. Download tests poll real-time progress with
 * Until. State that outlives a session (the local cache, the download list and stored files) is
 * cleared or deleted inside the tests that depend on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
            // The limit is wall-clock time because the worker does not advance with frames;
            // sleeping 1 ms per pass keeps the loop from starving the worker.
            var clock = System.Diagnostics.Stopwatch.StartNew();
            // Each pass runs one engine frame so callbacks queued by the worker get delivered
            // before the next check.
            while (!done() && clock.Elapsed.TotalSeconds < 20) { EngineLoop.RunFrame(); System.Threading.Thread.Sleep(1); }
            // The condition is read once more so a result reached on the last pass still counts; a
            // timeout returns false rather than throwing, leaving the failure to the caller's
            // Assert.
            return done();
        }

        // Device videos in the data folder's media/, in the decoder stand-in's format (a minute each).
        static void MediaFiles(params string[] titles)
        {
            // Deleting recursively and recreating means only the titles passed in this call exist
            // afterwards.
            if (Directory.Exists(AndroidHost.LauncherApp.MediaFolder)) Directory.Delete(AndroidHost.LauncherApp.MediaFolder, true);
            Directory.CreateDirectory(AndroidHost.LauncherApp.MediaFolder);
            // Every file gets the same bytes: the header line padded with spaces to 256 + 6000 =
            // 6256 ASCII characters.
            byte[] file = System.Text.Encoding.ASCII.GetBytes("VRMEDIA duration=60000 rate=100\n".PadRight(256 + 6000));
            // Each title becomes "<title>.mp4", so the title, with any format suffix, is what the
            // pages later show.
            foreach (string t in titles) File.WriteAllBytes(Path.Combine(AndroidHost.LauncherApp.MediaFolder, t + ".mp4"), file);
        }

        /// <summary>
        /// Starts a session and waits through the start scene so the home page exists; the caller
        /// owns the session and must dispose it.
        /// </summary>
        static HostSession Home()
        {
            HostSession session = HostSession.Start();
            session.Execute("wait 2");
            session.Execute("msg StartScene^startScene");
            session.Execute("wait 8");
            return session;
        }

        [Fact]
        public void ImportedVideosAreImportedDeletedAfterTheConfirmAndPlayed()
        {
            // Two titles: the first is the one removed later, so "city" is the survivor checked at
            // the end.
            MediaFiles("beach_3DLR", "city");
            const string L = "VRPlayer/ViewRoot/LocalManager/LocalMediaPage", I = L + "/VideoInfo/List/Renderer/LocalMediaItem(Clone)";
            using (HostSession session = Home())
            {
                // Clearing whatever an earlier test imported makes the empty-list state below
                // reliable.
                LocalDataCache.GetInstance.DeleteCache(LocalDataCache.GetInstance.GetTotalCache().ListData);
                // With the cache tab unselected, opening local media lands on the local page
                // rather than the cache page.
                LocalDataCache.GetInstance.cacheButtonSelect = false;
                session.Execute("call HomePageRightView HomePageRightView.OnLocalMedia");
                session.Execute("wait 1");
                LocalMediaPage page = EngineLoop.FindPath(L).GetComponent<LocalMediaPage>();
                // With an empty cache only the no-video prompt is shown, and none of the list's
                // three status bars are.
                Assert.True(page.NoVideInput.activeSelf && !page.VideoInfo.activeSelf && !page.NormalStatus.activeSelf && !page.ImportStatus.activeSelf && !page.EditorStatus.activeSelf);

                session.Execute("click " + L + "/NoVideInput/NoVideoImportBtn");
                session.Execute("click " + I);
                // Clicking the first cloned row selects one of the two device videos, which the
                // select-all label reports as 1 of 2.
                Assert.Equal("全选 (1/2)", page.ImportSelectInfo.text);
                session.Execute("click " + L + "/ImportStatus/ImporAll");
                session.Execute("click " + L + "/ImportStatus/InputVideo");
                session.Execute("frames 2");
                // Select-all then import puts both videos in the cache; two frames let the page
                // switch back to its normal bar.
                Assert.Equal(2, LocalDataCache.GetInstance.GetTotalCache().Count);
                Assert.True(page.NormalStatus.activeSelf && !page.ImportStatus.activeSelf);

                // Ten more device videos give a two-page import list; a row the renderer deletes takes
                // its data along, and a cancel gives the slider the imported list's one page.
                MediaFiles("beach_3DLR", "city", "b01", "b02", "b03", "b04", "b05", "b06", "b07", "b08", "b09", "b10");
                var sliders = new List<object>();
                // Every page-slider init payload is appended, so Last() is always the most recent
                // setup.
                NotificationCenter.GetInstance().AddObsever(NotificationDefine.INIT_PAGESLIDER_EVENT, sliders.Add);
                session.Execute("click " + L + "/NormalStatus/NormalInputBtn");
                // Twelve device videos in the import list need two slider pages.
                Assert.Equal(2, ((PageSliderInitData)sliders.Last()).maxPageNum);
                ListDataRendererPelsavo renderer = page.List.Renderer;
                renderer.DeleteItem(0);
                // Feeding the renderer its own data back rebuilds the rows, so the count shows
                // whether the deleted row's data went with it.
                renderer.setData((WData)renderer.getData());
                Assert.Equal(8, renderer.ItemList.Count);
                session.Execute("click " + L + "/ImportStatus/InputCancel");
                session.Execute("frames 2");
                // After cancel the slider is rebuilt for the two imported videos, which fit on one
                // page.
                Assert.Equal(1, ((PageSliderInitData)sliders.Last()).maxPageNum);
                Assert.True(page.NormalStatus.activeSelf && !page.ImportStatus.activeSelf);

                session.Execute("click " + L + "/NormalStatus/NormalEditorBtn");
                session.Execute("click " + I);
                session.Execute("click " + L + "/EditorStatus/EditorDeleteBtn");
                // Deleting in edit mode only opens the confirm window; the text comes from that
                // window's own component.
                Assert.Equal("确定要移除选中视频吗？", EngineLoop.FindPath("PayMediaWarningView/ConfirmAndCancleWindow/Main").GetComponent<ConfirmAndCancelTipWindow>().WidnowText.text);
                // Nothing is removed before confirmation.
                Assert.Equal(2, LocalDataCache.GetInstance.GetTotalCache().Count);
                session.Execute("call PayMediaWarningView PayMeidaWarningView.ClickConfirmBtn");
                session.Execute("frames 2");
                RallaLia.UI.LocalMediaWData left = (RallaLia.UI.LocalMediaWData)LocalDataCache.GetInstance.GetTotalCache()[0];
                // Only the selected first row was removed, leaving "city".
                Assert.Equal(new[] { "city" }, new[] { left.Title });

                // Hovering the row reveals its play button, which the next click needs.
                session.Execute("enter " + I);
                session.Execute("click " + I + "/NomalStatu/PlayBtn");
                session.Execute("wait 1");
                PlaySetting played = MovieMgr.Instance.CurrentPlaySetting;
                Assert.Equal("file://" + left.LocalPath, played.URLList["ST"]);
                // A title with no format suffix plays as 2D from the offline source.
                Assert.Equal(new object[] { SourceMode.SM_OFFLINE, FormatMode.FM_2D, "city" }, new object[] { played.CurrentSourceMode, played.CurrentFormatMode, MovieMgr.Instance.CurrentUserData.CurrentVideoDetail.Title });
                // Emptying the cache again keeps later tests starting from an empty local list.
                LocalDataCache.GetInstance.DeleteCache(LocalDataCache.GetInstance.GetTotalCache().ListData);
            }
        }

        [Fact]
        public void AllDeviceVideosShowInPagesOfNineAndPlayInTheFormatOfTheirTitle()
        {
            // Eleven files: nine plain titles fill page one, and the two with format suffixes fall
            // on page two.
            MediaFiles("a01", "a02", "a03", "a04", "a05", "a06", "a07", "a08", "a09", "beach_3DUD", "city_3DLR_F");
            using (HostSession session = Home())
            {
                // The page manager is attached at runtime, and its setup runs during the following
                // wait.
                session.Execute("add VRPlayer/LocalMediaPage LocalMediaPageManager");
                session.Execute("wait 1");
                LocalMediaPageManager page = EngineLoop.FindPath("VRPlayer/LocalMediaPage").GetComponent<LocalMediaPageManager>();
                Assert.Equal("a09", page.Items[8].GetComponent<LocalMediaItemManager>().MediaAppName.RealText);
                // A texture on the ninth slot shows a thumbnail was produced for the last item of
                // page one.
                Assert.NotNull(page.Items[8].GetComponent<LocalMediaItemManager>().MediaAppImge.texture);

                page.gameObject.SetActive(false);
                // Deactivating and reactivating the object reruns its enable handling.
                page.gameObject.SetActive(true);
                // zoo.mp4 is added after the page read the folder, so paging runs against a list
                // that no longer matches the disk.
                File.Copy(Path.Combine(AndroidHost.LauncherApp.MediaFolder, "a01.mp4"), Path.Combine(AndroidHost.LauncherApp.MediaFolder, "zoo.mp4"));
                session.Execute("call VRPlayer/LocalMediaPage LocalMediaPageManager.SetPageData 2");
                session.Execute("wait 1");
                // Any exception logged by the engine loop during the page switch fails the test.
                Assert.Empty(EngineLoop.Exceptions);
                Assert.True(page.ItemViewContent_2.gameObject.activeSelf && !page.ItemViewContent_1.gameObject.activeSelf);
                // Only two slots are active on page two, so the file added after the folder was
                // read is not paged in.
                Assert.Equal(new[] { true, true, false }, new[] { page.Items2[0].activeSelf, page.Items2[1].activeSelf, page.Items2[2].activeSelf });
                Assert.Equal("beach_3DUD", page.Items2[0].GetComponent<LocalMediaItemManager>().item.Title);

                page.Items2[0].GetComponent<LocalMediaItemManager>().OnItemClicked();
                session.Execute("wait 1");
                // The "_3DUD" suffix in the title selects the matching format.
                Assert.Equal(FormatMode.FM_3DUD, MovieMgr.Instance.CurrentPlaySetting.CurrentFormatMode);
                // Clicking an item goes to the movie scene-selection context instead of starting
                // playback straight away.
                Assert.Same(RallaLia.UI.ContextDefine.page_MovieSceneSelection, RallaLia.UI.ContextManager.Instance.ActiveContext);
            }
        }

        [Fact]
        public void TheDownloadsPageShowsNineAPageContinuesRetriesDeletesAfterTheDialogAndPlays()
        {
            using (HostSession session = Home())
            {
                DownLoadManager manager = DownLoadManager.Instance;
                // The manager's list holds base objects, so each is cast before the bulk delete
                // empties it.
                manager.DeleteListItem(manager.GetDownloadingList().ListData.ConvertAll(d => (DownloadData)d));
                // The media server address comes from the GAME_SERVER environment variable.
                string media = Environment.GetEnvironmentVariable("GAME_SERVER") + "/media/vod/";
                // Nine downloads fill exactly one page; the tenth, below, sits alone on page two.
                for (int i = 1; i <= 9; i++) manager.DownLoad(media + "clip_30s.mp4", "p0" + i + ".mp4", "", "2D", "360_2D", "film000" + i);
                DownloadData gone = manager.DownLoad(media + "gone.mp4", "gone.mp4", "", "2D", "360_2D", "film0010");
                // A mobile-network notice stops downloads, so none runs until a continue button is
                // pressed.
                session.Execute("msg INTERNET_STATUS_CHANGED^changed^mobile");
                // Selecting the cache tab makes local media open on the downloads page.
                LocalDataCache.GetInstance.cacheButtonSelect = true;
                session.Execute("call HomePageRightView HomePageRightView.OnLocalMedia");
                session.Execute("frames 2");
                const string P = "VRPlayer/ViewRoot/LocalManager/CacheMediaPage";
                CacheMediaPageManager page = EngineLoop.FindPath(P).GetComponent<CacheMediaPageManager>();
                // This slot object is reused for every page, so it is held across page switches.
                CacheMediaItemManager first = EngineLoop.FindPath(P + "/CacheContent/CacheMediaItem").GetComponent<CacheMediaItemManager>();
                Assert.Equal(9, page.Cachedatalist.Count);
                Assert.StartsWith("剩余存储空间：", page.LeftStorage_text.text);

                session.Execute("click " + P + "/CacheContent/CacheMediaItem/OtherBtnObj/continueBtn");
                // The 20-second limit must cover a whole clip download.
                Assert.True(Until(() => first.data.DType == DownloadStatu.Complete));
                session.Execute("wait 0.5");
                // Half a second lets the progress image catch up to completion.
                Assert.Equal(1f, first.contibtnPer_img.fillAmount);

                page.SetPageInfo(2);
                session.Execute("frames 2");
                // On page two the same slot object is bound to the tenth download.
                Assert.Same(gone, first.data);
                // Clearing the launcher log lets the next assertion see only messages sent after
                // the error.
                AndroidHost.LauncherApp.Sent.Clear();
                first.OnDownloadError();
                // The error produces a toast sent to the launcher, picked out by its text.
                Assert.True(Until(() => AndroidHost.LauncherApp.Sent.Exists(l => l.Contains("缓存错误，无法继续下载"))));
                Assert.True(first.ErrorBtn.gameObject.activeSelf);

                // The slot now shows another item: the first page's item no longer drives it.
                ((DownloadData)manager.GetDownloadingList()[0]).Start();
                Assert.True(first.ErrorBtn.gameObject.activeSelf);

                page.OnEditBtnFun();
                session.Execute("frames 2");
                // Selected by hand, then all, then unselected: that item is no longer to be deleted.
                first.OnSelectBtnFun();
                page.OnSelectAllBtnFun();
                session.Execute("frames 2");
                first.OnSelectBtnFun();
                Assert.DoesNotContain(first.data, page.DeleteList);
                // Leaving the page and coming back clears every selection, the delete list too.
                page.gameObject.SetActive(false);
                page.gameObject.SetActive(true);
                session.Execute("frames 2");
                Assert.Empty(page.DeleteList);
                page.SetPageInfo(2);
                session.Execute("frames 2");
                first.OnSelectBtnFun();
                page.OnDeleteBtnFun();
                // Deleting only opens the confirm dialog; the list keeps all ten entries until it
                // is confirmed.
                Assert.Equal(10, manager.GetDownloadingList().Count);
                session.Execute("call PayMediaWarningView PayMeidaWarningView.ClickConfirmBtn");
                Assert.Equal(9, manager.GetDownloadingList().Count);
                // With page two emptied the slot is bound again to the first download.
                Assert.Equal("p01.mp4", first.data.Name);
                // Cancel leaves edit mode, which restores the item's click.
                page.OnCanclebtnFun();

                session.Execute("frames 2");
                Assert.True(first.ItemPrefab.GetComponent<UnityEngine.UI.Button>().interactable);
                first.OnItemClick();
                session.Execute("wait 1");
                // A completed download plays from the store folder under its given name.
                Assert.Equal(manager.StorePath + "/p01.mp4", MovieMgr.Instance.CurrentUserData.CurrentVideoDetail.LocalPath);
            }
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
                // With false the address comes back unchanged through the callback, delivered
                // within two frames.
                manager.AnalysisUrl(false, url, u => real = u);
                session.Execute("frames 2");
                Assert.Equal(url, real);

                var heard = new System.Collections.Generic.List<string>();
                DownloadData first = manager.DownLoad(real, "film.mp4", "", "2D", "360_2D", "film0001");
                // A download deleted straight after being queued must never reach the store.
                manager.DeleteListItem(new System.Collections.Generic.List<DownloadData> { manager.DownLoad(real.Replace("film_90min", "clip_30s"), "dropped.mp4", "", "2D", "360_2D", "film0005") });
                DownloadData second = manager.DownLoad(real.Replace("film_90min", "clip_30s"), "clip.mp4", "", "2D", "360_2D", "film0002");
                // Queuing the same address and name again returns the existing entry instead of a
                // second one.
                Assert.Same(first, manager.DownLoad(url, "film.mp4", "", "2D", "360_2D", "film0001"));
                first.AddStatuListener(s => heard.Add("first " + s));
                second.AddStatuListener(s => heard.Add("second " + s));
                bool both = false;
                // `both` records whether both were seen Loading at any polled moment; polling
                // stops when the second completes or at the time limit.
                Assert.True(Until(() => (both |= first.DType == DownloadStatu.Loading && second.DType == DownloadStatu.Loading) || second.DType == DownloadStatu.Complete));
                Assert.False(both);
                // Status listeners fire in order, so the first starts loading before the second.
                Assert.True(heard.IndexOf("first Loading") < heard.IndexOf("second Loading"));
                // The stored size is 256 + 5400 * 100 = 540256 bytes.
                Assert.Equal(256 + 5400 * 100, new FileInfo(manager.StorePath + "/film.mp4").Length);
                // The temporary copy is gone once the file has been moved into the store.
                Assert.False(File.Exists(manager.Temporarypath + "/film.mp4"));
                Assert.False(File.Exists(manager.StorePath + "/dropped.mp4"));

                DownloadData third = manager.DownLoad(url, "film2.mp4", "", "2D", "360_2D", "film0003");
                DownloadData fourth = manager.DownLoad(url, "film3.mp4", "", "2D", "360_2D", "film0004");
                session.Execute("msg INTERNET_STATUS_CHANGED^changed^mobile");
                session.Execute("wait 1");
                // After the mobile-network notice, newly queued downloads stay stopped.
                Assert.Equal(new[] { DownloadStatu.Stop, DownloadStatu.Stop }, new[] { third.DType, fourth.DType });

                byte[] whole = File.ReadAllBytes(manager.StorePath + "/film.mp4");
                // A 1000-byte partial file is left in the temporary folder under the third
                // download's name.
                File.WriteAllBytes(manager.Temporarypath + "/film2.mp4", whole[..1000]);
                third.Start();
                Assert.True(Until(() => third.DType == DownloadStatu.Complete && File.Exists(manager.StorePath + "/film2.mp4")));
                // With that partial file present, the finished file must still match the first
                // download byte for byte.
                Assert.Equal(whole, File.ReadAllBytes(manager.StorePath + "/film2.mp4"));
                // Saves the download list so the next session can load it.
                manager.StoreInfo();
            }
            using (HostSession session = HostSession.Start())
            {
                session.Execute("wait 1");
                Assert.Equal(DownloadStatu.Complete, DownLoadManager.Instance.GetDownLoadDataByName("clip.mp4").DType);
                Assert.Equal(DownloadStatu.Stop, DownLoadManager.Instance.GetDownLoadDataByName("film3.mp4").DType);
                DownLoadManager.Instance.DeleteListItem(new System.Collections.Generic.List<DownloadData> { DownLoadManager.Instance.GetDownLoadDataByName("film.mp4") });
                // Of four entries saved, deleting film.mp4 leaves clip, film2 and film3.
                Assert.Equal(3, DownLoadManager.Instance.GetDownloadingList().Count);
                // Deleting an entry removes its stored file as well.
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
                // Every toggle notification payload is kept in order.
                NotificationCenter.GetInstance().AddObsever(NotificationDefine.ACTIVE_LOCALMEDIA_TOOGLE, o => shown.Add(o));
                session.Execute("call HomePageRightView HomePageRightView.OnLocalMedia");
                session.Execute("wait 1");
                LocalMediaManager page = EngineLoop.FindPath("LocalManager").GetComponent<LocalMediaManager>();
                Assert.True(page.CacheMediaPage.activeSelf && !page.LocalMediaPage.activeSelf);
                // Opening the page sends exactly one notification, carrying true.
                Assert.Equal(new object[] { true }, shown);
                page.Local.isOn = true;
                session.Execute("frames 2");
                Assert.True(page.LocalMediaPage.activeSelf && !page.CacheMediaPage.activeSelf && page.Cache.isOn == false);
                Assert.False(LocalDataCache.GetInstance.cacheButtonSelect);
                // The selected tab's label is set to size 20 and the other to 18.
                Assert.Equal(20, page.LocalText.fontSize);
                Assert.Equal(18, page.CacheText.fontSize);
                page.Cache.isOn = true;
                session.Execute("frames 2");
                Assert.True(page.CacheMediaPage.activeSelf && !page.LocalMediaPage.activeSelf);
            }
        }
    }
}
