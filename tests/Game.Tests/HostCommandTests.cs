/*
 * Starts the cinema player with MediaInfo JSON and checks what host commands can reach. A paid
 * trial that has ended keeps its buy prompt however the commands are sent, and a gaze click seeks
 * where the head looks. Play clears the remote message singleton, starts the host and sends the
 * start message; Position reads the player's seek position in milliseconds.
 */
using System;
using GamesMedia.Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // What the host's commands may reach: the user's buttons and gaze, never what only billing's paid answer runs.
    public class HostCommandTests
    {
        /// <summary>
        /// The shared JSON tail runs up to the file name inside the URL; Play appends the file and
        /// closes the path entry with renderType 2D.
        /// </summary>
        const string Media = "\"movieFormat\":\"2D\",\"movieMode\":\"NORMAL\",\"movieQuality\":\"SD\",\"movieSource\":\"MOGU\",\"progress\":0,\"sid\":\"film0001\",\"title\":\"T\",\"videoType\":\"movie\",\"path\":[{\"bittype\":\"SD\",\"url\":\"http://cdn.example.com/media/vod/";

        static HostSession Play(string extra, string file)
        {
            APPMessageOperate.mInstance = null;
            HostSession session = HostSession.Start();
            session.Execute("wait 1");
            // The extra text goes first inside the object, so a test can add fields such as the
            // pay model.
            session.Execute("msg StartScene^startPlayer^MediaInfo^{" + extra + Media + file + "\",\"renderType\":\"2D\"}]}");
            return session;
        }

        static int Position { get { return CinemaPlayer.Instance.AndroidPlugin.GetSeekPosition(); } }

        [Fact]
        public void NoCommandLiftsAnEndedTrialAndTheBuyPromptStays()
        {
            // A chargeable film with three free seconds and a coupon price of "500".
            using (HostSession session = Play("\"isChargeable\":1,\"payModel\":{\"freeTime\":3,\"couponDto\":{\"price\":\"500\",\"code\":\"C1\"}},", "short_2min.mp4"))
            {
                session.Execute("wait 6");
                // Each command that would reach code run only by a paid answer, or the player's
                // OnDestroy, throws InvalidOperationException from the host.
                Assert.Throws<InvalidOperationException>(() => session.Execute("call PayMediaWarningView PayMeidaWarningView.BuySuccessToContinuePlay"));
                Assert.Throws<InvalidOperationException>(() => session.Execute("call PayMediaWarningManager PayMediaWarningManager.PayToPlayVedio"));
                Assert.Throws<InvalidOperationException>(() => session.Execute("send PayMediaWarningManager PayToPlayVedio"));
                Assert.Throws<InvalidOperationException>(() => session.Execute("send CinemaPlayer OnDestroy"));
                // A notification post by number is allowed, and the checks below show the trial
                // still holds after it.
                session.Execute("post 71");
                session.Execute("wait 2");
                Assert.True(MovieMgr.Instance.GetIsTrySee());
                // The position stays at the three-second end of the trial, and the pay tip window
                // is still open.
                Assert.InRange(Position, 3000, 3100);
                Assert.True(EngineLoop.FindPath("PayMediaWarningView/PayMentTipWindow").activeInHierarchy);
            }
        }

        [Fact]
        public void TheGazeClickSeeksWhereTheHeadLooksOnTheBar()
        {
            using (HostSession session = Play("", "episode_45min.mp4"))
            {
                session.Execute("wait 1");
                const string progress = "CinemaPlayer/MovieCinema(Clone)/Progress";
                // Three quarters across the 100-unit bar that the player's layout puts 5 units in front of the head.
                session.Execute("call SvrMain(Clone)/Head Transform.LookAt 25,0,5");
                session.Execute("call " + progress + " CinemaProgressEx.OnOK pointer");
                // Three quarters of a 45-minute episode is 2,025,000 ms, checked within a second
                // either way.
                Assert.InRange(Position, 2024000, 2026000);
            }
        }
    }
}
