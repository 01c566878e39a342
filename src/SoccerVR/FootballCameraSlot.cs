/*
 * Keeps the scene's list of camera slots, parsed from the shared data store, and switches between
 * them. SwithSlot records the previous and the new slot in one reused Event_OnSwitchArgs and
 * dispatches it as Event_OnSlotSwitch. Lookups by name or by VisualBackgroundType return the first
 * match. When the initial game data changes, the list is re-read and ON_REFRESH_SLOTS is
 * dispatched so listeners can rebuild.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;


namespace SoccerVR
{
    public class FootballCameraSlot: ISceneWidget<SceneFootball>
    {
        public const string ON_REFRESH_SLOTS = "on_refresh_slots";

        /// <summary>
        /// Never assigned, so it holds the enum's default (zero) value; CurVisualBackground returns
        /// it before any switch has happened.
        /// </summary>
        protected static readonly VisualBackgroundType DefaultSlot;

        protected List<CameraSlot>                     slots                         = new List<CameraSlot>();
        /// <summary>
        /// Reused for every switch, so listeners receive the same object each time; cur stays null
        /// until the first successful switch.
        /// </summary>
        protected Event_OnSwitchArgs                   msg                           = new Event_OnSwitchArgs();

        public override void OnAttach()
        {
            // The list is read only while it is empty, so re-attaching keeps the slots already
            // loaded.
            if (slots.Count == 0)
            {
                string s = VRSingleton<VRData>.Instance.GetResultWithPath("Data/GameInformation/Initial/CameraSlot").ToString();
                slots = JsonMapper.ToObject<List<CameraSlot>>(s);
            }
            VRSingleton<VRData>.Instance.RegisterListener("Data/GameInformation/Initial", OnReceiveData);
        }

        public override void OnDetach()
        {
            VRSingleton<VRData>.Instance.UnregisterListener("Data/GameInformation/Initial", OnReceiveData);
        }

        /// <summary>
        /// The path argument is not used: the whole list is always re-read from the fixed
        /// CameraSlot path before listeners are notified.
        /// </summary>
        private void OnReceiveData(string s)
        {
            string sl = VRSingleton<VRData>.Instance.GetResultWithPath("Data/GameInformation/Initial/CameraSlot").ToString();
            slots = JsonMapper.ToObject<List<CameraSlot>>(sl);
            CurScene.Events.DispathMsg(ON_REFRESH_SLOTS, null);
        }

        /// <summary>
        /// 切换slot时的回调
        /// </summary>
        public void GotoSlotEvent(object obj)
        {
            if (obj is VisualBackgroundType)
            {
                VisualBackgroundType type = (VisualBackgroundType)obj;
                SwithSlot(type);
            }
        }
        

        /// <summary>
        /// 用名字获取slot
        /// </summary>
        public CameraSlot GetSlotByName(string Name)
        {
            // Names are compared case-sensitively with ==; the first match wins and null means no
            // slot has that name.
            for (var i = 0; i < slots.Count; ++i)
            {
                if (slots[i].Name == Name)
                {
                    return slots[i];
                }
            }
            return null;
        }
        
        /// <summary>
        /// 用类型获取slot
        /// </summary>
        public CameraSlot GetSlot(VisualBackgroundType type)
        {
            for (var i = 0; i < slots.Count; ++i)
            {
                if (slots[i].VisualBackgroundType == type)
                {
                    return slots[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 判断slots中是否有指定的slot
        /// </summary>
        public bool ExistSlots(VisualBackgroundType type)
        {
            for (var i = 0; i < slots.Count; ++i)
            {
                if (slots[i].VisualBackgroundType == type)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// 切换slot
        /// </summary>
        public void SwithSlot(VisualBackgroundType type)
        {
            // Switching to the type already shown is refused, so after each dispatch lst and cur
            // differ in type.
            if (msg.cur != null && msg.cur.VisualBackgroundType == type)
            {
                Debug.LogError("Now this is in the camera slot");
                return;
            }

            if (!ExistSlots(type))
            {
                Debug.LogErrorFormat("Scene doesn't exist slot:{0}", type);
                return;
            }

            // Order matters: lst must take the old cur before cur is overwritten.
            msg.lst = msg.cur;
            msg.cur = GetSlot(type);
            SceneManager.CurScene.Events.DispathMsg(SceneFootball.Event_OnSlotSwitch, msg);
        }


        public CameraSlot GetCurCameraSlot()
        {
            return msg.cur;
        }


        /// <summary>
        /// 导播发来的刷新camera slot数据
        /// </summary>
        public void RefreshCameraSlots()
        {
            // Keeps only Public slots. Example: slots Public, ArmLeft and Spidercam leave just
            // Public, and listeners hear of it before the switch below. If Public is already
            // current, SwithSlot logs an error and changes nothing.
            slots.RemoveAll(s => s.VisualBackgroundType != VisualBackgroundType.Public);
            CurScene.Events.DispathMsg(ON_REFRESH_SLOTS, null);

            CurScene.CameraSlot.SwithSlot(VisualBackgroundType.Public);
            VRSingleton<VRData>.Instance.RefreshData("Data/GameInformation/Initial", null);
        }
        
        
        public VisualBackgroundType CurVisualBackground
        {
            get
            {
                if (msg == null || msg.cur == null)
                    return DefaultSlot;

                return msg.cur.VisualBackgroundType; 
            }
        }
        
    }
}
