/*
 * Checks the framework pieces that boot and the views rely on: the notification center's observer
 * lists, the PlayerPref table, TaskManager tasks and HttpRequester. The notification test builds
 * its own NotificationCenter and needs no host. The others start a HostSession so that
 * PlayerPrefs, frames and requests run in the engine loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GamesMedia.Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The framework rules that the boot path and every view rest on.
    public class FrameworkTests
    {
        [Fact]
        public void ObserverMayRemoveItselfDuringAPostAndNullRemovesAllOfAKey()
        {
            var center = new NotificationCenter();
            var heard = new List<string>();
            Action<object> once = null;
            // The observer removes itself while a post is going on. The expected list shows the
            // other observer still hears "a", and the removed one doesn't hear "b".
            once = o => { heard.Add("once " + o); center.RemoveObsever(7, once); };
            center.AddObsever(7, once);
            center.AddObsever(7, o => heard.Add("always " + o));
            center.PostNotification(7, "a");
            center.PostNotification(7, "b");
            Assert.Equal(new[] { "once a", "always a", "always b" }, heard);

            // A null observer removes every observer of key 7, so "c" reaches no one and the count
            // stays at three.
            center.RemoveObsever(7, null);
            center.PostNotification(7, "c");
            Assert.Equal(3, heard.Count);
        }

        [Fact]
        public void PlayerPrefTableGivesEmptyWhenAbsentAndKeepsValuesInThePlayerPrefs()
        {
            using (HostSession.Start())
            {
                // A fresh table name, so no value from an earlier run can be read back.
                string name = "LoginToken" + Guid.NewGuid().ToString("N");
                var table = new PlayerPref(name);
                // An absent key gives an empty string, not null.
                Assert.Equal("", table.GetString("accesstoken"));
                table.SetString("accesstoken", "abc");
                // Reloading from storage shows the value was saved in PlayerPrefs, not only held
                // in memory.
                PlayerPrefs.Reload();
                Assert.Equal("abc", new PlayerPref(name).GetString("accesstoken"));
            }
        }

        [Fact]
        public void TaskRunsOverFramesAndTellsHowItEnded()
        {
            using (HostSession.Start())
            {
                int steps = 0;
                bool? stopped = null;
                TaskManager.TaskState task = TaskManager.CreateTask(Count(() => steps++));
                // Finished gets true when the task was stopped by hand and false when it ran to
                // its end.
                task.Finished += manual => stopped = manual;
                task.Start(null, true);
                Assert.True(EngineLoop.RunUntil(() => stopped != null, 2f));
                // Count yields three times, one step per frame, so the task ends on its own with
                // three steps.
                Assert.Equal(3, steps);
                Assert.False(stopped.Value);

                stopped = null;
                TaskManager.TaskState endless = TaskManager.CreateTask(Forever());
                endless.Finished += manual => stopped = manual;
                endless.Start(null, true);
                EngineLoop.RunFrames(2);
                // Stop on the endless task leads to Finished with true once the next frames run,
                // and Running turns false.
                endless.Stop();
                EngineLoop.RunFrames(2);
                Assert.True(stopped);
                Assert.False(endless.Running);
            }
        }

        static IEnumerator Count(Action step)
        {
            for (int i = 0; i < 3; i++) { step(); yield return null; }
        }

        static IEnumerator Forever()
        {
            while (true) yield return null;
        }

        [Fact]
        public void HttpRequesterAnswersThroughTheServerStandIn()
        {
            using (HostSession.Start())
            {
                byte[] image = null;
                bool failed = false;
                // The image request asks for an 8 by 6 image; the second route has no answer and
                // must call the failure callback.
                HttpRequester.Instance.AddRequest("http://image.media-service.example/image/change?appid=x&width=8&height=6&url=u", b => image = b, () => failed = true, "GET", null);
                HttpRequester.Instance.AddRequest("http://api.example/no/such/route", b => { }, () => failed = true, "GET", null);
                // Both requests are waited for together, up to five seconds.
                Assert.True(EngineLoop.RunUntil(() => image != null && failed, 5f));
                var texture = new Texture2D(2, 2);
                // LoadImage resizes the 2 by 2 texture to the decoded image, so its size shows
                // what was returned.
                texture.LoadImage(image);
                Assert.Equal(8, texture.width);
                Assert.Equal(6, texture.height);
            }
        }
    }
}
