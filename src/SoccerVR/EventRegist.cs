/*
 * Queues referee and score pushes from the shared data store and shows them one at a time through
 * an animated panel. SetInfo is registered one frame after Start; it parses each push into a
 * RefereeInfo or ScoreInfo and enqueues it. Update runs a small state machine alongside the
 * Animator. An invisible panel takes the next entry, dispatches it to the scene and rises; a shown
 * panel hands further entries to a delayed update coroutine; an empty queue lets it drop back to
 * invisible. FinishDoAfterSec is shared by Update and DoAfterSec, so only one delayed update is
 * pending at a time.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
namespace SoccerVR
{
    public class EventRegist : MonoBehaviour
    {
        private GameObject eventPrefab;
        /// <summary>
        /// Holds parsed RefereeInfo or ScoreInfo objects in arrival order; Update is the only place
        /// entries are taken out.
        /// </summary>
        private Queue<object> prefabInfoQueue;
        private AnimationState state;
        /// <summary>
        /// Time.timeSinceLevelLoad at the latest enqueue, written by SetInfo and SetGameScoreInfo.
        /// </summary>
        private float _Time;
        private Animator animator;
        /// <summary>
        /// Cleared when a delayed update starts and set again when DoAfterSec finishes; while
        /// false, Update neither starts another update nor lets the shown panel drop.
        /// </summary>
        private bool FinishDoAfterSec = true;

        /// <summary>
        /// Tracked by hand beside the Animator: rising ends when the Animator reaches "eventShow",
        /// and drop ends when it reaches "Idle".
        /// </summary>
        public enum AnimationState
        {
            rising, show, drop, invisible
        }

        private void Start()
        {
            // The coroutine runs up to its first yield at once, so the yield inside it pushes
            // listener registration to a later frame, after the queue below has been created.
            StartCoroutine(RegisterEvent());
            prefabInfoQueue = new Queue<object>();
            state = AnimationState.invisible;
            animator = GetComponentInChildren<Animator>();
        }

        private IEnumerator RegisterEvent()
        {
            yield return 4;
            //注册消息
            Debug.Log("OnShow Event");
            VRSingleton<VRData>.Instance.RegisterListener("Data/GameInformation/RealTime/Push/Referee", SetInfo);
            VRSingleton<VRData>.Instance.RegisterListener("Data/GameInformation/RealTime/Push/GameScore", SetInfo);
        }


        private void SetInfo(string path)
        {
            string Info = VRSingleton<VRData>.Instance.GetResultWithPath(path) as string;

            // Stays null for any other path; only the two paths registered in RegisterEvent reach
            // here.
            object info = null;
            if (path == "Data/GameInformation/RealTime/Push/Referee")
            {
                info = JsonMapper.ToObject<RefereeInfo>(Info);
            }
            else if (path == "Data/GameInformation/RealTime/Push/GameScore")
            {
                info = JsonMapper.ToObject<ScoreInfo>(Info);
            }
            
            // Peek returns the oldest queued entry, not the newest. Both branches end the same
            // way: the info is enqueued and _Time is stamped, so every push is kept.
            if (prefabInfoQueue.Count > 0)
            {
                var lastinfo = prefabInfoQueue.Peek();
                if (lastinfo.Equals(info) && Time.timeSinceLevelLoad - _Time > 1)
                {
                    prefabInfoQueue.Enqueue(info);
                    _Time = Time.timeSinceLevelLoad;
                    return;
                }
            }
            prefabInfoQueue.Enqueue(info);
            _Time = Time.timeSinceLevelLoad;
        }

        private void SetGameScoreInfo(string path)
        {
            string gamescoreInfo = VRSingleton<VRData>.Instance.GetResultWithPath(path) as string;

            ScoreInfo info = JsonMapper.ToObject<ScoreInfo>(gamescoreInfo);
            if (prefabInfoQueue.Count > 0)
            {
                var lastinfo = (ScoreInfo)prefabInfoQueue.Peek();
                if (lastinfo.Equals(info) && Time.timeSinceLevelLoad - _Time > 1)
                {
                    prefabInfoQueue.Enqueue(info);
                    _Time = Time.timeSinceLevelLoad;
                    return;
                }
            }
            prefabInfoQueue.Enqueue(info);
            _Time = Time.timeSinceLevelLoad;
        }
        /// <summary>
        /// Enqueues the given RefereeInfo directly, without JSON parsing, for either of the two
        /// push paths; any other path is ignored.
        /// </summary>
        public void TestSetRefereeInfo(string path, RefereeInfo s)
        {
            if (path == "Data/GameInformation/RealTime/Push/Referee")
            {
                prefabInfoQueue.Enqueue(s);
            }
            else if (path == "Data/GameInformation/RealTime/Push/GameScore")
            {
                prefabInfoQueue.Enqueue(s);
            }
        }

        private void Update()
        {
            // Without an Animator in the children nothing is dequeued, so entries keep piling up.
            if (!animator)
                return;

            if (prefabInfoQueue.Count > 0)
            {
                // Example: two score pushes arrive together. The first is dispatched here and the
                // panel rises. Once the Animator reaches "eventShow" the state becomes show, and
                // the second entry goes to DoAfterSec below, reaching the scene two seconds later.
                if (state == AnimationState.invisible)
                {
                    object obj = prefabInfoQueue.Dequeue();
                    if (obj is RefereeInfo)
                    {
                        SceneManager.CurScene.Events.DispathMsg(SceneFootball.Event_Push, obj);
                    }
                    else if (obj is ScoreInfo)
                    {
                        SceneManager.CurScene.Events.DispathMsg(SceneFootball.Event_Score, obj);
                    }
                    
                    state = AnimationState.rising;
                    animator.SetTrigger("come");
                }
                else if (state == AnimationState.show && FinishDoAfterSec)
                {
                    Debug.Log("已有版式在显示，3秒钟后改变参数消息");
                    FinishDoAfterSec = false;
                    // The entry is dequeued now, so the count logged next already excludes it.
                    StartCoroutine(DoAfterSec(2, prefabInfoQueue.Dequeue()));
                    Debug.Log("开始等待，开始更改已有版式的信息.队列中的未上版式数量 " + prefabInfoQueue.Count);
                }

            }
            else if (FinishDoAfterSec && state == AnimationState.show)
            {
                state = AnimationState.drop;
                StartCoroutine(CountDownAndDisappear(1));
            }

            if (state == AnimationState.rising)
            {
                var tempState = animator.GetCurrentAnimatorStateInfo(0);
                if (tempState.IsName("eventShow"))
                {
                    state = AnimationState.show;
                }
            }
            else if (state == AnimationState.drop)
            {
                var tempState = animator.GetCurrentAnimatorStateInfo(0);
                if (tempState.IsName("Idle"))
                {
                    state = AnimationState.invisible;
                }
            }
        }

        /// <summary>
        /// Dispatches the content with the same event Update would use for its type, then reopens
        /// FinishDoAfterSec; content of any other type is dropped without a message.
        /// </summary>
        private IEnumerator DoAfterSec(int sec, object content)//等2秒，更新版式信息，即改变已有版式内容
        {
            yield return new WaitForSeconds(sec);
            object cont = content;
            if (cont is RefereeInfo)
            {
                var rinfo = cont as RefereeInfo;
                SceneManager.CurScene.Events.DispathMsg(SceneFootball.Event_Push, rinfo);
            }

            else if (cont is ScoreInfo)
            {
                var sinfo = cont as ScoreInfo;
                SceneManager.CurScene.Events.DispathMsg(SceneFootball.Event_Score, sinfo);
            }
                

            FinishDoAfterSec = true;
        }

        //  sec秒后消失
        private IEnumerator CountDownAndDisappear(int sec)
        {
            yield return new WaitForSeconds(sec);
            animator.SetTrigger("go");
        }
    }
}
