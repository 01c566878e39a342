/*
 * Tests for the xLua bridge that run Lua chunks and check what comes back on the C# side. Three of
 * the four tests open a HostSession, and the Welcome-scene and timing tests drive frames with
 * EngineLoop.RunUntil. The adapter tests define Lua functions with DoString, bind them to a
 * DelegateBridge, and call its generated adapter methods. After each call they compare the Lua
 * stack top with a saved value. The helpers at the end supply a throwing constructor, a one-step
 * coroutine and an empty host component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GamesMedia.Host;
using SoccerVR;
using UnityEngine;
using XLua;
using XLua.CSObjectWrap;
using Xunit;
using LuaAPI = XLua.LuaDLL.Lua;

namespace Game.Tests
{
    // The xLua bridge: LuaManager in the SoccerVR splash, DelegateBridge's adapters, the wrap classes.
    public class XLuaTests
    {
        [Fact]
        public void SplashInitializesLuaAndGoesOnToTheFirstScene()
        {
            using (HostSession.Start())
            {
                // No match handed over: the splash goes on to the Welcome scene.
                RallaLia.UI.ContextDefine.scene_soccerVR_Splash.ClearBundles();
                // Adding the component starts the splash; RunUntil polls the predicate until it
                // holds or the 10 limit runs out, and returns whether it held.
                new GameObject("SoccerVRSplash").AddComponent<VRSplash>();
                Assert.True(EngineLoop.RunUntil(() => SoccerVR.SceneManager.CurScene is SceneWelcome, 10f));
                // A table here shows that LuaManager's environment already reaches the
                // WaitForSeconds class through CS.
                Assert.Equal(new object[] { "table" }, LuaManager.Env.DoString("return type(CS.UnityEngine.WaitForSeconds)"));
            }
        }

        [Fact]
        public void AdaptersConvertResultsTurnLuaErrorsIntoExceptionsAndLeaveTheStackAsFound()
        {
            using (HostSession.Start())
            using (var env = new LuaEnv())
            {
                env.DoString(@"
                    function same(o, p) return o end
                    function twice(o) return o * 2 end
                    function list(o) return { 'a', 'b', o } end
                    function vector(a, b) return { x = a, y = b, z = 3 } end
                    function swap(o, s) return o, s .. '!' end
                    function boom(o) error('kick-off failed') end");
                IntPtr L = env.rawL;
                // Saved so the test can show that the adapters pop everything they push, after
                // both a normal return and a Lua error.
                int top = LuaAPI.lua_gettop(L);
                var same = env.Bind<DelegateBridge>("same");
                // The pair is only filler, since same returns its first argument.
                var pair = new KeyValuePair<string, Transform>("k", null);

                // bool: Lua truthiness, so 0 is true and nil false.
                Assert.True(same.__Gen_Delegate_Imp116(0, pair));
                Assert.False(same.__Gen_Delegate_Imp116(null, pair));
                // long keeps all 64 bits.
                Assert.Equal((1L << 61) + 2, env.Bind<DelegateBridge>("twice").__Gen_Delegate_Imp232((1L << 60) + 1));
                // object: the same C# object comes back; nil and a value of another type give null.
                var ball = new GameObject("ball");
                Assert.Same(ball, same.__Gen_Delegate_Imp137(ball));
                Assert.Null(same.__Gen_Delegate_Imp137(null));
                // A Lua string is not a userdata for a C# object, so it converts to null rather
                // than to the GameObject.
                Assert.Null(same.__Gen_Delegate_Imp137("ball"));
                // collections and a struct from Lua tables.
                var list = env.Bind<DelegateBridge>("list");
                Assert.Equal(new[] { "a", "b", "c" }, list.__Gen_Delegate_Imp117("c"));
                // The number 7 in the table becomes the string "7" in a string result.
                Assert.Equal(new[] { "a", "b", "7" }, list.__Gen_Delegate_Imp144(7));
                // The table {x=1, y=2, z=3} fills the Vector3 fields by name.
                Assert.Equal(new Vector3(1, 2, 3), env.Bind<DelegateBridge>("vector").__Gen_Delegate_Imp141(1, 2.0));
                // two results: the return value and the ref argument.
                string text = "go";
                // swap returns two values: true becomes the return value and "go" .. "!" is
                // written back through the ref argument.
                Assert.True(env.Bind<DelegateBridge>("swap").__Gen_Delegate_Imp239(true, ref text));
                Assert.Equal("go!", text);
                Assert.Equal(top, LuaAPI.lua_gettop(L));

                // error() inside the bound function comes out as a LuaException that carries the
                // Lua message.
                var error = Assert.Throws<LuaException>(() => env.Bind<DelegateBridge>("boom").__Gen_Delegate_Imp232(1));
                Assert.Contains("kick-off failed", error.Message);
                Assert.Equal(top, LuaAPI.lua_gettop(L));
            }
        }

        [Fact]
        public void LuaBuildsTheEnginesWaitForSecondsThroughItsWrap()
        {
            using (HostSession.Start())
            using (var env = new LuaEnv())
            {
                // A fresh LuaEnv reaches WaitForSeconds from Lua only once its wrap is registered
                // here.
                UnityEngineWaitForSecondsWrap.__Register(env.rawL);
                var wait = Assert.IsType<WaitForSeconds>(env.DoString("return CS.UnityEngine.WaitForSeconds(1)")[0]);

                float start = Time.time;
                float end = -1;
                new GameObject("runner").AddComponent<Runner>().StartCoroutine(Yield(wait, () => end = Time.time));
                Assert.True(EngineLoop.RunUntil(() => end >= 0, 3f));
                // The range leaves room for frame timing around the one-second wait.
                Assert.InRange(end - start, 0.98f, 1.05f);

                // The "@kickoff.lua" chunk name sets the file and line in the error text, and the
                // string argument matches no constructor overload.
                var error = Assert.Throws<LuaException>(() => env.DoString("local w = CS.UnityEngine.WaitForSeconds('soon') return w", "@kickoff.lua"));
                Assert.Contains("kickoff.lua:1: invalid arguments to UnityEngine.WaitForSeconds constructor!", error.Message);
            }
        }

        [Fact]
        public void CSharpExceptionsBecomeLuaErrorsAndObjectsAreFreedOnceLuaDropsThem()
        {
            using (var env = new LuaEnv())
            {
                IntPtr L = env.rawL;
                // Whistle becomes the function Lua runs when it calls
                // CS.Game.Tests.XLuaTests.Referee.
                Utils.BeginClassRegister(typeof(Referee), L, Whistle, 0, 0, 0);
                Utils.EndClassRegister(typeof(Referee), L, env.translator);
                // pcall and coroutine.resume each turn the raised error into false followed by the
                // message.
                object[] caught = env.DoString(@"
                    local ok, message = pcall(CS.Game.Tests.XLuaTests.Referee)
                    local thread = coroutine.create(function() return CS.Game.Tests.XLuaTests.Referee() end)
                    return ok, message, coroutine.resume(thread)");
                Assert.Equal(false, caught[0]);
                Assert.Contains("c# exception:System.InvalidOperationException: offside", (string)caught[1]);
                Assert.Equal(false, caught[2]);
                Assert.Contains("offside", (string)caught[3]);

                // One C# object is one userdata while Lua holds it, and its slot is freed after.
                env.DoString("function same(a, b, c) return rawequal(a, b) and 1 or 0 end");
                var same = env.Bind<DelegateBridge>("same");
                var ball = new List<int>();
                Assert.Equal(1, same.__Gen_Delegate_Imp253(ball, ball, null));
                Assert.Equal(0, same.__Gen_Delegate_Imp253(ball, new List<int>(), null));
                // A full collection lets Lua release the userdata for ball, so the translator no
                // longer holds the object.
                env.DoString("collectgarbage()");
                Assert.Equal(0, env.translator.ObjectCount);
                // ball can be pushed again after that release, and both arguments still arrive as
                // the same userdata.
                Assert.Equal(1, same.__Gen_Delegate_Imp253(ball, ball, null));
            }
        }

        /// <summary>
        /// Throws instead of returning a result count, so the bridge must turn the C# exception
        /// into a Lua error.
        /// </summary>
        static int Whistle(IntPtr L)
        {
            throw new InvalidOperationException("offside");
        }

        class Referee { }

        /// <summary>
        /// Yields the instruction once and then calls done, which runs only after the engine
        /// resumes the coroutine.
        /// </summary>
        static IEnumerator Yield(object instruction, Action done)
        {
            yield return instruction;
            done();
        }

        /// <summary>
        /// An empty component that only gives the test a MonoBehaviour to call StartCoroutine on.
        /// </summary>
        class Runner : MonoBehaviour { }
    }
}
