/*
 * Tests for the reusable UI widgets, each run inside its own HostSession through Run. A widget is
 * placed either by the host's "add" command, which Add<T> issues before finding the object under
 * Splash, or by building GameObjects directly. It is then driven with host commands such as enter,
 * exit, call, frames and wait, or by calling its methods, and the tests assert on child
 * visibility, sizes, positions, materials or text. The test that pins TimerExecutor's clock
 * restores it in a finally block.
 */
using System;
using System.Collections.Generic;
using GamesMedia.Host;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The reusable widgets. Those that only a prefab would place: the host adds each to an object
    // under the scene's root (so its children and serialized references are blanks) and drives it.
    public class WidgetTests
    {
        static void Run(Action<HostSession> body)
        {
            // The using block disposes the session even when the body throws, so a failing test
            // does not leave its host running.
            using (HostSession s = HostSession.Start()) body(s);
        }

        static T Add<T>(HostSession s, string name) where T : Component
        {
            // Only the type's short Name goes into the command: Add<NewButton>(s, "B") runs "add
            // Splash/B NewButton" and returns the component at Splash/B. A name such as "L/A"
            // places the object below an earlier one.
            s.Execute("add Splash/" + name + " " + typeof(T).Name);
            return EngineLoop.FindPath("Splash/" + name).GetComponent<T>();
        }

        /// <summary>
        /// activeSelf reads only the child's own flag and ignores its parents; a missing child
        /// makes Find return null and the call throw.
        /// </summary>
        static bool Shown(Component c, string child) { return c.transform.Find(child).gameObject.activeSelf; }

        // UIOperation hands a drag (what CameraOperation does with a touch move) to the 3D
        // scroll list, which turns its rows about its X axis.
        [Fact]
        public void ScrollView3DTurnsItsRowsOnADragFromUIOperation() => Run(s =>
        {
            var list = new GameObject("List");
            // The list stays inactive until Row and scrollView are set, so Awake on the added
            // components runs only on activation, when those values are already in place.
            list.SetActive(false);
            for (int i = 0; i < 6; i++) new GameObject("Item" + i, typeof(Image)).transform.SetParent(list.transform, false);
            var view = list.AddComponent<UIScrollView3D>();
            view.Row = 3;
            list.AddComponent<UIOperation>().scrollView = view;
            list.SetActive(true);
            // The fourth row's position before the drag, for comparison after it.
            Vector3 before = list.transform.GetChild(3).localPosition;
            Input.SetAxis("Mouse Y", -1);
            list.GetComponent<UIOperation>().OnMouseMove(0, null);
            // The axis is reset right after the single move so that the three frames that follow
            // see no further drag.
            Input.SetAxis("Mouse Y", 0);
            s.Execute("frames 3");
            Assert.True(list.transform.GetChild(3).localPosition.y > before.y);
        });

        [Fact]
        public void NewButtonShowsItsTextWhileHovered() => Run(s =>
        {
            var b = Add<NewButton>(s, "B");
            s.Execute("enter Splash/B");
            Assert.True(Shown(b, "Img_Text"));
            s.Execute("exit Splash/B");
            Assert.False(Shown(b, "Img_Text"));
        });

        [Fact]
        public void NewButtonThreeStateGrowsBackToItsSizeOnHover() => Run(s =>
        {
            var b = Add<NewButton_ThreeState>(s, "B");
            s.Execute("enter Splash/B");
            Assert.True(Shown(b, "Img_Text"));
            // On entering, the size is expected to differ from 100x100; after one "wait 1" it must
            // be exactly 100x100 again.
            Assert.NotEqual(new Vector2(100, 100), b.GetComponent<RectTransform>().sizeDelta);
            s.Execute("wait 1");
            Assert.Equal(new Vector2(100, 100), b.GetComponent<RectTransform>().sizeDelta);
        });

        [Fact]
        public void NewButtonHoverTipShowsTheTipAndTellsOthers() => Run(s =>
        {
            var posted = new List<int>();
            NotificationCenter.GetInstance().AddObsever(52, o => posted.Add(52));
            NotificationCenter.GetInstance().AddObsever(53, o => posted.Add(53));
            var b = Add<NewButtonHoverTip>(s, "B");
            s.Execute("enter Splash/B");
            Assert.True(Shown(b, "Tip_Img"));
            s.Execute("exit Splash/B");
            Assert.False(Shown(b, "Tip_Img"));
            // The exact order 53, 52, 53 across one enter and one exit is asserted, so an extra or
            // reordered post fails.
            Assert.Equal(new[] { 53, 52, 53 }, posted);
        });

        [Fact]
        public void MouseMoveHighLightHidesItsBackdropWhileHovered() => Run(s =>
        {
            var b = Add<MouseMoveHighLight>(s, "B");
            s.Execute("enter Splash/B");
            // The reverse of the other hover widgets: the backdrop is hidden while the pointer is
            // over it and shown again on exit.
            Assert.False(Shown(b, "bg_highlight"));
            s.Execute("exit Splash/B");
            Assert.True(Shown(b, "bg_highlight"));
        });

        [Fact]
        public void Button3DSetsItsAnimatorOnEnterAndReplaysOnExit() => Run(s =>
        {
            var b = Add<Button3D>(s, "B");
            s.Execute("call Splash/B Button3D.OnPointerEnter");
            Assert.True(b.anim.GetBool("isEnter"));
            // Exit is called directly with null event data, unlike the enter, which goes through
            // the host's call command.
            b.OnPointerExit(null);
            Assert.True(b.anim.GetCurrentAnimatorStateInfo(0).IsName("Entry"));
        });

        [Fact]
        public void BackgroundTriggerShowsItsBackgroundOnHover() => Run(s =>
        {
            var b = Add<BackgroundTrigger>(s, "B");
            // Hover only takes effect with isUseHover set, which happens here before the pointer
            // enters.
            b.isUseHover = true;
            s.Execute("enter Splash/B");
            Assert.True(Shown(b, "background"));
            s.Execute("exit Splash/B");
            Assert.False(Shown(b, "background"));
        });

        [Fact]
        public void BottomShowControlShowsOneOfItsTwoObjects() => Run(s =>
        {
            var b = Add<BottomShowControl>(s, "B");
            s.Execute("call Splash/B BottomShowControl.SetPageEnable false");
            Assert.False(b.normal_obj.activeSelf);
            Assert.True(b.disable_obj.activeSelf);
        });

        [Fact]
        public void UIGradientGivesItsImageTheGradientMaterial() => Run(s =>
        {
            var g = Add<UIGradient>(s, "B");
            Material m = g.GetComponent<Image>().material;
            Assert.Equal("VROne/UIGradient", m.shader.name);
            // The material must hold the widget's own texture object, not a copy.
            Assert.Same(g.texture, m.mainTexture);
        });

        [Fact]
        public void AnimControllerStartsItsTweensWhenItWakes() => Run(s =>
        {
            var go = new GameObject("A");
            // The same inactive-first pattern as above, so animList is set before the component
            // wakes and starts its tweens.
            go.SetActive(false);
            var a = go.AddComponent<AnimController>();
            var target = new GameObject("T").transform;
            a.animList = new[] { new AnimController.AnimControlItem { anim = AnimController.AnimControlItem.AnimName.TweenScale, trans = target, pos = Vector3.one * 2 } };
            go.SetActive(true);
            s.Execute("wait 1.1");
            // After 1.1 of waiting the tween is expected to have reached its target scale exactly.
            Assert.Equal(Vector3.one * 2, target.localScale);
        });

        [Fact]
        public void GetAvailableTextCutsTextToItsWidthWithDots() => Run(s =>
        {
            var g = Add<GetAvailableText>(s, "B");
            Text text = g.gameObject.AddComponent<Text>();
            string cut = g.getAvailableText(text, new string('a', 50));
            Assert.EndsWith("...", cut);
            // Fifty 'a's do not fit the width of a default Text, so the result is shorter and ends
            // in dots.
            Assert.True(cut.Length < 50);
        });

        [Fact]
        public void MarkAniPutsTheCaretBehindTheTextAndBlinks() => Run(s =>
        {
            var m = Add<MarkAni>(s, "B");
            m.text.text = "abc";
            m.markMove();
            s.Execute("frames 2");
            Assert.True(m.markPos.anchoredPosition.x > 8);
            m.ShowOrHide(false);
            // Hiding leaves the caret in place and sets only its alpha to 0.
            Assert.Equal(0, m.m_Mark.color.a);
        });

        [Fact]
        public void TextMeshOperatorMovesItsTextureOntoTheSharedMaterial() => Run(s =>
        {
            var t = Add<TextMeshOperator>(s, "B");
            Assert.Same(t.nowMat, t.GetComponent<MeshRenderer>().sharedMaterial);
            // Four corners are expected from the operator's mesh.
            Assert.Equal(4, t.GetCornersArray().Length);
        });

        [Fact]
        public void UnityComponentListGathersTheComponentsBelowAnObject() => Run(s =>
        {
            Add<Text>(s, "L");
            Add<Text>(s, "L/A");
            UnityComponentList<Text>.Begin(EngineLoop.FindPath("Splash/L"));
            // The count includes the Text on Splash/L itself as well as the one on L/A below it;
            // End is called after the check.
            Assert.Equal(2, UnityComponentList<Text>.List.Count);
            UnityComponentList<Text>.End();
        });

        [Fact]
        public void PosmanagerMovesItsObjectByItsSliders() => Run(s =>
        {
            var p = Add<Posmanager>(s, "B");
            s.Execute("call Splash/B Posmanager.ClickAX");
            s.Execute("frames 1");
            Assert.Equal(2f, p.ObjPos.localPosition.x);
            // The tip text begins with "x", two spaces, ": 2" and a newline, matching the 2 set on
            // the object's x position.
            Assert.StartsWith("x  : 2\n", p.Tip.text);
        });

        [Fact]
        public void TestPosSeeksTheSliderToTheHoveredPoint() => Run(s =>
        {
            var t = Add<TestPos>(s, "B");
            ((RectTransform)t.bgTransform).sizeDelta = new Vector2(300, 20);
            var data = new PointerEventData(EventSystem.current) { position = new Vector2(50, 0), pointerDrag = new GameObject("Eye") };
            ExecuteEvents.Execute<CustomEvent.IHoverHandler>(t.gameObject, data, (h, d) => h.OnHover((PointerEventData)d));
            // Compared to three decimal places; pointerDrag is set to a fresh object named Eye.
            Assert.Equal(2f / 3, t.movSlider.value, 3);
        });

        [Fact]
        public void DebugObjectControlShowsTheMatchClock() => Run(s =>
        {
            // The match clock is pinned to 42, so after two frames the counter shows "42"; the
            // finally block puts back the real local clock.
            SoccerVR.TimerExecutor.TimeProducer = () => 42;
            try
            {
                var d = Add<DebugObjectControl>(s, "B");
                s.Execute("frames 2");
                Assert.Equal("42", d.transform.Find("TimeCounter").GetComponent<Text>().text);
            }
            finally { SoccerVR.TimerExecutor.TimeProducer = SoccerVR.TimerExecutor.GetNowLocalUnixTime; }
        });
    }
}
