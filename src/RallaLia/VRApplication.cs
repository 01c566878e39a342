/*
 * Bootstraps the application and runs its per-frame input handling as a singleton MonoBehaviour.
 * Awake attaches a VRApplicationPlatform component and creates the shared singletons in a fixed
 * order, registering a GLOBAL_ONBACK observer that forwards to ContextManager.OnBack. Each Update
 * ticks TimeManager and handles two keyboard test hooks. It also re-applies the eye camera culling
 * masks when the orientation changes in the movie scene, and turns a return-button press into a
 * GLOBAL_ONBACK notification. The app exits either through the GvrViewer back button, gated by
 * AllowAbruptExit, or through QuitAfterComfirm's press-twice rule.
 */
using UnityEngine;
using DG.Tweening;
using RallaLia.UI;
using System;

namespace RallaLia {
    public class VRApplication : Singleton<VRApplication>
    {
        private GameObject vrObject;
        private System.Action enterAction;
        /// <summary>
        /// Number of return presses within EXITWAITTIME seconds that QuitAfterComfirm needs before
        /// quitting.
        /// </summary>
        private const int ExitButtonPresses = 2;
        private const float EXITWAITTIME = 3;

        /// <summary>
        /// Counts presses toward ExitButtonPresses; a delayed ResetButtonReturnCounter call sets it
        /// back to 0.
        /// </summary>
        private int mBtnReturnCounter;
        /// <summary>
        /// Defaults to false, so the GvrViewer back button does nothing until AllowAbruptExit(true)
        /// is called.
        /// </summary>
        private bool abruptExitEnable;

        void Awake()
        {
            // Init order matters: InitSettingAndPlugin creates VRResourceManager before using it
            // to load the plugin prefab, and it creates ApplicationSetting and PluginInterface
            // before any later step runs.
            gameObject.AddComponent<VRApplicationPlatform>();
            InitSettingAndPlugin();
            InitOthers();
            InitLog();
            InitNet();
            InitData();
            InitAudio();
            InitUI();
            
        }
		/// <summary>
		/// Called by name through Invoke in QuitAfterComfirm, so renaming it breaks the delayed
		/// reset without a compile error.
		/// </summary>
		private void ResetButtonReturnCounter()
		{
			mBtnReturnCounter = 0;
		}

        public void AllowAbruptExit(bool enable)
        {
            abruptExitEnable = enable;
        }

        public void Update()
        {
            SynSingleton<TimeManager>.Instance.Update();
            // Keyboard test hook: B shows a confirmation window whose callback runs
            // ContextManager.OnBack.
            if (Input.GetKeyDown(KeyCode.B))
            {
                Singleton<PayMediaWarningManager>.Instance.ConfirmWindow(showType.Nor_ConfirmWindow, "账号在其他地方登录", delegate ()
                {
                    Singleton<ContextManager>.Instance.OnBack();
                });
            }

            // Keyboard test hook: A feeds MessageCenter a hand-built caret-separated message, as
            // if it came from the plugin. The first three fields are routing names; the fourth is
            // a single-quoted JSON media description with a paid coupon, two bitrate entries
            // pointing at a local file and a progress of 0.1.
            if (Input.GetKeyDown(KeyCode.A))
            {
                string videoUrl = MovieResource.EditorMovieURL;
                string test3 ="StartScene^startPlayer^MediaInfo^{'isChargeable':1"+
                               ",'payModel':{" +
                                              "'couponDto':{ " +
                                                "'code':'SUPQ5X0K'," +
                                                 "'currency':'RMB'," +
                                                 "'displayName':'付费直播0914 观看券'," +
                                                 "'isSelect':false," +
                                                 "'isTopic':false," +
                                                 "'price':'1'," +
                                                 "'relatedCode':'dd407826eee54bcabe4f9318c7445229'," +
                                                 "'relatedType':'live'," +
                                                 "'status':1," +
                                                 "'type':1," +
                                                 "'id':0}," +
                                                 "'freeTime':30}," +
                                    "'dramaInfo': {'currentNode': '97ec2b3c2c1e4874904aacaf35fa8442',"+
                                                 "'nodeTrack': ['97ec2b3c2c1e4874904aacaf35fa8442'],"+
                                                  " 'info':'sss'} ,"+
                                    "'duration':309700,"+
                                    "'movieFormat':'2D'," +
                                    "'movieMode':'SPHERE',"+
                                    "'movieQuality':'SDA'," +
                                    "'movieSource':'LIVE'," +
                                    "'path':[{'bittype':'SDA',"+
                                                "'renderType':'360_2D'," +
                                                "'url':'C:/Users/Administrator/Desktop/ed_1024_512kb.mp4'},"+
                                                "{'bittype':'SDB'," +
                                                "'renderType':'360_2D',"+
                                                "'url':'C:/Users/Administrator/Desktop/ed_1024_512kb.mp4'}],"+
                                    "'progress':0.1,"+
                                    "'sid':'ee22eb0b792a4e508444a19ca82fd7a4'," +
                                    "'title':'JHH视频2222222222222222（勿动!!!）'," +
                                    "'videoTag':'sss'," +
                                    "'videoType':'VR'}";
       
                Singleton<PluginInterface>.Instance.MessageCenter.MessageFromPlugin(test3);
            }

            CheckOrientation();


            // The return button is not handled here; the notification reaches the observer
            // registered in InitOthers, which calls ContextManager.OnBack.
            if ( IODevice.ClickReturnButtonDown() )
            {
                NotificationCenter.GetInstance().PostNotification( NotificationDefine.GLOBAL_ONBACK, null );
            }
        }

        /// <summary>
        /// Starts at the enum's default value, Unknown, so the first reading that differs from it
        /// triggers a mask update.
        /// </summary>
        private DeviceOrientation m_curOrientation;
        private void CheckOrientation()
        {
            // Only the movie scene's eye cameras are adjusted; in other scenes the masks keep
            // whatever was last set.
            if (ContextManager.Instance.ActiveScene != ContextDefine.scene_movie)
                return;
            // Acts only on a change, so the masks are rewritten once per rotation rather than
            // every frame.
            if (m_curOrientation != Input.deviceOrientation)
            {
                m_curOrientation = Input.deviceOrientation;
                switch (m_curOrientation)
                {
                    case DeviceOrientation.LandscapeLeft:
                        {
                            Camera cameraL = VrInterface.GetLeftCamera();
                            if (cameraL != null)
                            {
                                // ~(1 << layer) clears only that layer's bit, so the camera
                                // renders everything except it; for layer 8 the mask is every bit
                                // except 0x100. Here each eye hides the screen layer named for its
                                // own side.
                                cameraL.cullingMask = ~(1 << LayerMask.NameToLayer("ScreenLeft"));
                            }
                            Camera cameraR = VrInterface.GetRightCamera();
                            if (cameraR != null)
                            {
                                cameraR.cullingMask = ~(1 << LayerMask.NameToLayer("ScreenRight"));
                            }
                        }
                        break;
                    case DeviceOrientation.LandscapeRight:
                        {
                            Camera cameraL = VrInterface.GetLeftCamera();
                            if (cameraL != null)
                            {
                                // Rotated the other way, the eyes swap: the left camera hides
                                // ScreenRight and the right camera hides ScreenLeft.
                                cameraL.cullingMask = ~(1 << LayerMask.NameToLayer("ScreenRight"));
                            }
                            Camera cameraR = VrInterface.GetRightCamera();
                            if (cameraR != null)
                            {
                                cameraR.cullingMask = ~(1 << LayerMask.NameToLayer("ScreenLeft"));
                            }
                        }
                        break;
                    default:
                        {
                            // Any other orientation, including portrait and Unknown, uses the same
                            // masks as LandscapeLeft.
                            Camera cameraL = VrInterface.GetLeftCamera();
                            if (cameraL != null)
                            {
                                cameraL.cullingMask = ~(1 << LayerMask.NameToLayer("ScreenLeft"));
                            }
                            Camera cameraR = VrInterface.GetRightCamera();
                            if (cameraR != null)
                            {
                                cameraR.cullingMask = ~(1 << LayerMask.NameToLayer("ScreenRight"));
                            }
                        }
                        break;
                }
            }
        }
        
        void InitSettingAndPlugin()
        {
            Singleton<VRResourceManager>.Create();
            Singleton<ApplicationSetting>.Create();
            Singleton<PluginInterface>.Create();
            vrObject = Singleton<VRResourceManager>.Instance.Load( ResourceDefine.VRPlugin ) as GameObject;
            // Keeps the plugin object alive across scene loads.
            UnityEngine.Object.DontDestroyOnLoad( vrObject );

            // Kept in a field so OnApplicationQuit can remove the same delegate. When enabled, it
            // posts UNITY_BACKTO_MANAGER, returns to the splash context and then closes the
            // application.
            enterAction = () =>
            {
                //退出游戏
                if (abruptExitEnable)
                {
                    NotificationCenter.GetInstance().PostNotification(NotificationDefine.UNITY_BACKTO_MANAGER, null);
                    ContextManager.Instance.BackToSplash();
                    PluginInterface.CloseApplication();
                }
            };
            // Subscribes only when a GvrViewer instance exists; otherwise the back-button exit
            // path stays inactive.
            if ( GvrViewer.Instance )
            {
                GvrViewer.Instance.OnBackButton += enterAction;
            }
        }
        void InitLog()
        {
            Singleton<LogDebug>.Create();
        }

        void InitOthers()
        {
            Singleton<TaskManager>.Create();
            Singleton<HttpRequester>.Create();
            Shader.WarmupAllShaders();
            // The lambda resolves ContextManager.Instance only when the notification arrives, so
            // creating ContextManager later in InitUI does not matter here.
            NotificationCenter.GetInstance().AddObsever( NotificationDefine.GLOBAL_ONBACK, ( o ) =>
            {
                ContextManager.Instance.OnBack();
            } );
        }

        void InitUI()
        {
            Singleton<TextureManager>.Create();
            Singleton<ContextManager>.Create();
        }

        void InitNet()
        {
            Singleton<HttpDispatcher>.Create();
        }

        void InitAudio()
        {
        }

        void InitData()
        {
        }

        public static string SystemName
        {
            get { return "Android"; }
        }
            
        public void OnApplicationQuit()
        {
            GvrViewer.Instance.OnBackButton -= enterAction;
            if(actionQuit != null)
            {
                actionQuit();
            }
        }
        public Action actionQuit;
        public static string SystemVer
        {
            get { return "1.0"; }
        }

        public static string PersistDataPath
        {
            get
            {
                // In the Windows editor, dataPath is the project's Assets folder, so appending
                // /../ points at the project root; other platforms use the persistent data folder.
                if( Application.platform == RuntimePlatform.WindowsEditor )
                {
                    return Application.dataPath + "/../";
                }
                else
                {
                    return Application.persistentDataPath;
                }
            }
        }
        static FunCanleAndConfirm asr = new FunCanleAndConfirm(delegate ()
        {          
        });
        static Action<object> ass = new Action<object>((object o)=> {
        });
        public static string AppVersionName
        {
            get { return "Alpha"; }
        }

        public static string AppVer
        {
            get { return "2.5.5"; }
        }

        public static string AppName
        {
            get
            {
                return "RallaLia";
            }
        }

        public static string VersionCode
        {
            get
            {
                // Comes from the player settings, unlike the hard-coded AppVer.
                return Application.version;
            }
        }

        public static string SystemBuildName
        {
            get
            {
                return "Android_Launcher";
            }
        }
            
        public void OnDestroy()
        {  
            SynSingleton<ActivityLogMgr>.Instance.OnDestroy();
        }
        public void QuitAfterComfirm()
        {
			// Pre-increment: the first press makes the counter 1 and shows the tip, and a second
			// press within 3 seconds makes it 2 and quits. If the scheduled reset runs first, the
			// count starts over from 0.
			if (++mBtnReturnCounter >= ExitButtonPresses)
			{
				Application.Quit();
			}
			else
			{
				Invoke("ResetButtonReturnCounter", EXITWAITTIME);
                // The tip is shown for EXITWAITTIME cast to int, 3 seconds, matching the reset
                // window.
                Singleton<PayMediaWarningManager>.Instance.CheckPaycallBack(showType.Nor_ThreeTipDisappearWindow, "再按一次返回", (int)EXITWAITTIME);
            }
        }
    }
}
