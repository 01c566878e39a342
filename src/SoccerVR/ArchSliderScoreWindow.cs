/*
 * Shows the live score, team names and team logos, all read from the VRSingleton<VRData> store.
 * Init subscribes to score pushes at ScorePath and fills in the names and logos. It then replays
 * any score already held in the handler's EventList, so the display is current before the next
 * push. OnDestroy removes the subscription. Each score update reads the data at a path, parses it
 * as JSON into ScoreInfo and writes Score[0]-Score[1] to the Score text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;

namespace SoccerVR
{
    public class ArchSliderScoreWindow : MonoBehaviour
    {
        public Text Score;
        public GameObject HostTeamLogo;
        public GameObject VistorTeamLogo;
        public CurveText HostTeamName;
        public CurveText VistorTeamName;
        
        protected readonly string ScorePath = "Data/GameInformation/RealTime/Push/GameScore";
        public ArchLineEventHandler EventModule;

        private bool OnStartTimeCounting;
        
        public void Init(ArchLineEventHandler handler)
        {
            if (VRSingleton<VRData>.Instance != null)
            {
                VRSingleton<VRData>.Instance.RegisterListener(ScorePath, OnUpdateGameScore);
            }
            
            this.EventModule = handler;

            // Names are set only when the handler has at least two; index 0 is the host and index
            // 1 the visitor.
            if (EventModule.TeamsName.Count > 1)
            {
                HostTeamName.text = EventModule.TeamsName[0];
                VistorTeamName.text = EventModule.TeamsName[1];

            }

            SetTeamLogo(0, HostTeamLogo);
            SetTeamLogo(1, VistorTeamLogo);
            
            SyncEventPointData();
        }

        void SyncEventPointData()
        {
            foreach (var keyPair in EventModule.EventList)
            {
                // Each entry whose value equals the handler's ScorePath has its key read right
                // away as a data path.
                if (keyPair.Value == EventModule.ScorePath)
                {
                    OnUpdateGameScore(keyPair.Key);
                }
            }
        }

        void OnDestroy()
        {
            if (null != VRSingleton<VRData>.Instance)
            {
                VRSingleton<VRData>.Instance.UnregisterListener(ScorePath, OnUpdateGameScore);
            }    
        }
        
        void OnUpdateGameScore(string path){
            // The result at the path is turned into text and mapped into ScoreInfo with LitJson.
            string str = VRSingleton<VRData>.Instance.GetResultWithPath(path).ToString();
            if(str != null) {
                var res = LitJson.JsonMapper.ToObject<ScoreInfo>(str);
                OnUpdateGameScore(res); 
            }
        }

        void OnUpdateGameScore(PushInfo Message)
        {
            if (Message != null)
            {
                var ScoreInfo = Message as ScoreInfo;
                if (ScoreInfo.Score != null)
                {
                    DoUpdateGameScore(ScoreInfo);
                }
            }
        }

        void DoUpdateGameScore(ScoreInfo info)
        {
            if (info != null && info.Score != null)
            {
                Debug.LogFormat("Receive Score Event {0}, data: {1} : {2}", info.Team, info.Score[0].ToString(), info.Score[1].ToString());
                Score.text = string.Format("{0:00}-{1:00}", info.Score[0].ToString(), info.Score[1].ToString());
            }
        }


        void SetTeamLogo(int teamIndex, GameObject obj)
        {
            string url = string.Empty;
            // The logo URL sits under TeamInformation/<index>/Img, so index 0 reads the host's
            // logo and 1 the visitor's.
            url = VRSingleton<VRData>.Instance.GetResultWithPath("Data/GameInformation/RealTime/Pull_Push/TeamInformation/" + teamIndex.ToString() + "/Img").ToString(); 
                
            // An empty URL leaves the logo untouched.
            if (!string.IsNullOrEmpty(url))
            {
                UIHandler<UITextureHandler>.Get(obj.gameObject).Load(url);
            }
        }
    }
}
