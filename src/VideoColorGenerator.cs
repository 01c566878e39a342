/*
 * Paints nine quads with colors that encode an offset clock, the current score and the latest
 * referee event. Awake builds a QuaternaryEncodingUtilities over a MatrixSet8X8. Start lays out
 * and creates the quads, loads an optional start-time offset and, a frame later, registers
 * listeners for referee and score pushes. Those listeners update the event and score fields. Every
 * FixedUpdate feeds those fields and the clock to the encoder and copies its colors onto the
 * materials.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class VideoColorGenerator : MonoBehaviour
{
    public enum TimeCodeType
    {
        Grid,
        Liner
    }

    /// <summary>
    /// Chooses the layout Start writes into Positions: a 3×3 grid or a row of nine.
    /// </summary>
    public TimeCodeType _TimeCodeType;

    [SerializeField] private Vector3[] Positions;
    [SerializeField] private float GraphicScale = 1;

    private UnityEngine.UI.RawImage TargetRenderer;
    private RenderTexture _target;

    List<UnityEngine.Renderer> imgs = new List<UnityEngine.Renderer>();
    List<UnityEngine.Material> Mats = new List<UnityEngine.Material>();

    private QuaternaryEncodingUtilities EncodingUtitis;
    List<float> temp = new List<float>();

    
    /// <summary>
    /// Written by SetScoreInfo and SetRefereeInfo and read by FixedUpdate.
    /// </summary>
    private int HostScore;
    private int VistiorScore;
    private int EventID;
    private int EventPlayer;
    private int EventReferee;

    float offset = 1;

    /// <summary>
    /// How far the encoded clock trails local time; it is zero unless StartUpTime.json sets it.
    /// </summary>
    [SerializeField]
    private TimeSpan SpanFromDefine = new TimeSpan(0);

    /// <summary>
    /// Flipped on each referee push and passed with EventID, so a repeated event still changes the
    /// encoder's input.
    /// </summary>
    private bool Positive = true;

    private void Awake()
    {
        var encDef = new MatrixSet8X8();
        encDef.GridSpliter = MatrixSet8X8.SplitLineType.Verticle;
        // Keys step by 4 (but Red at 1, as code 0 is black, no event) and each adjacent pair shares
        // one value; value 2 is never produced.
        var numberConvert = new Dictionary<int, int>();
        numberConvert[1] = 0;
        numberConvert[4] = 0;

        numberConvert[8] = 1;
        numberConvert[12] = 1;

        numberConvert[16] = 3;
        numberConvert[20] = 3;

        numberConvert[24] = 4;
        numberConvert[28] = 4;

        numberConvert[32] = 5;
        numberConvert[36] = 5;

        numberConvert[40] = 6;
        numberConvert[44] = 6;

        numberConvert[48] = 7;
        numberConvert[48] = 7;
        encDef.SetMatrix(numberConvert);
        EncodingUtitis = new QuaternaryEncodingUtilities(encDef, 8);
    }

    void Start()
    {
        Screen.SetResolution(576, 64, false);

        // Positions must hold at least nine entries, since both layouts write indexes 0 to 8.
        switch (_TimeCodeType)
        {
            case TimeCodeType.Grid:
                SetGridPosition();
                break;
            case TimeCodeType.Liner:
                SetLinerPosition();
                break;
        }

        Application.runInBackground = true;
        // Creates a quad child for each of the nine slots lacking a renderer, scaled and placed by
        // GraphicScale. Each renderer then gets its own Unlit/Color2 material, and Mats keeps
        // these in slot order for FixedUpdate.
        for (int i = 0; i < 9; i++)
        {
            if (imgs.Count <= i || !imgs[i])
            {
                var new_display = GameObject.CreatePrimitive(PrimitiveType.Quad);
                new_display.transform.parent = transform;
                new_display.transform.localScale = Vector3.one * GraphicScale;
                if (Positions.Length > i)
                {
                    new_display.transform.localPosition = Positions[i] * GraphicScale;
                }
                else
                {
                    Debug.Log("Position didn't Define property");
                }
                imgs.Add(new_display.GetComponent<MeshRenderer>());
            }
            if (imgs[i])
            {
                imgs[i].material = new UnityEngine.Material(Shader.Find("Unlit/Color2"));
                Mats.Add(imgs[i].material);
            }
        }

        if (TargetRenderer)
        {
            _target = new RenderTexture(64, 64, -1);
            Camera.main.targetTexture = _target;
        }

        GetDesirdTime();

        StartCoroutine(RegisterEvent());
    }

    IEnumerator RegisterEvent()
    {
        // Yielding the integer 4 waits a single frame, as any plain value does, before the
        // listeners are registered.
        yield return 4;
        SoccerVR.VRData.Instance.RegisterListener("Data/GameInformation/RealTime/Push/Referee", SetRefereeInfo);
        SoccerVR.VRData.Instance.RegisterListener("Data/GameInformation/RealTime/Push/GameScore", SetScoreInfo);
    }

    /// <summary>
    /// Reads the referee JSON at the pushed path, and the last key of Action decides the branch.
    /// Its value is parsed as a RefereeEventType name, so {"CardGiven":"Yellow"} sets EventID to 1.
    /// Any other key logs an error and sets EventID to -1.
    /// </summary>
    private void SetRefereeInfo(string path)
    {
        string jsonStr = SoccerVR.VRData.Instance.GetResultWithPath(path) as string;
        RefereeInfo info = LitJson.JsonMapper.ToObject<RefereeInfo>(jsonStr);

        RefereeInfo.RefereeEventType Type = RefereeInfo.RefereeEventType.Undefind;
        var Action = info.Action;
        string Key = string.Empty;
        foreach (var key in Action.Keys)
        {
            Key = key.ToString();
        }

        switch (Key)
        {
            case "Penalty":
                Type = (RefereeInfo.RefereeEventType)System.Enum.Parse(typeof(RefereeInfo.RefereeEventType), Action["Penalty"].ToString());
                break;
            case "CardGiven":
                Type = (RefereeInfo.RefereeEventType)System.Enum.Parse(typeof(RefereeInfo.RefereeEventType), Action["CardGiven"].ToString());
                break;
            default:
                Debug.LogError("Undefind Action type");
                break;
        }
        EventID = (int)Type;
        Positive = !Positive;
    }

    /// <summary>
    /// Score[0] is taken as the host score and Score[1] as the visitor's, so the array needs at
    /// least two entries.
    /// </summary>
    private void SetScoreInfo(string path)
    {
        string jsonStr = SoccerVR.VRData.Instance.GetResultWithPath(path) as string;
        ScoreInfo info = LitJson.JsonMapper.ToObject<ScoreInfo>(jsonStr);
        HostScore = info.Score[0];
        VistiorScore = info.Score[1];
    }

    private void SetGridPosition()
    {
        Positions[0] = new Vector3(-1.2f, 1.02f, 0.3f);
        Positions[1] = new Vector3(0.0f, 1.02f, 0.3f);
        Positions[2] = new Vector3(1.2f, 1.02f, 0.3f);

        Positions[3] = new Vector3(-1.2f, 0.0f, 0.3f);
        Positions[4] = new Vector3(0.0f, 0.0f, 0.3f);
        Positions[5] = new Vector3(1.2f, 0.0f, 0.3f);

        Positions[6] = new Vector3(-1.2f, -1.02f, 0.3f);
        Positions[7] = new Vector3(0.0f, -1.02f, 0.3f);
        Positions[8] = new Vector3(1.2f, -1.02f, 0.3f);
    }

    private void SetLinerPosition()
    {
        Positions[0] = new Vector3(-4f, 0, 0.3f);
        Positions[1] = new Vector3(-3, 0, 0.3f);
        Positions[2] = new Vector3(-2, 0, 0.3f);
        Positions[3] = new Vector3(-1, 0, 0.3f);
        Positions[4] = new Vector3(0, 0, 0.3f);
        Positions[5] = new Vector3(1, 0, 0.3f);
        Positions[6] = new Vector3(2, 0, 0.3f);
        Positions[7] = new Vector3(3, 0, 0.3f);
        Positions[8] = new Vector3(4, 0, 0.3f);
    }

    /// <summary>
    /// When StreamingAssets/StartUpTime.json exists, its Year through Millsecond fields give a
    /// target time, and the span from it to now becomes the offset. For example, a target of
    /// 12:00:00 read at 15:30:00 gives 3 h 30 min, so five seconds later the encoded time is
    /// 12:00:05. Without the file the offset stays zero.
    /// </summary>
    void GetDesirdTime()
    {
        string JsonStr = string.Empty;
        if (File.Exists(Application.streamingAssetsPath + "/StartUpTime.json") == true)
        {
            using (FileStream sr = new FileStream(Application.streamingAssetsPath + "/StartUpTime.json", FileMode.Open))
            {
                using (StreamReader reader = new StreamReader(sr))
                {
                    JsonStr = reader.ReadToEnd();
                }
            }

            var TimeJson = LitJson.JsonMapper.ToObject(JsonStr);

            DateTime TargetTime = new DateTime(ParseIntSafely(TimeJson["Year"]), ParseIntSafely(TimeJson["Month"]),
                ParseIntSafely(TimeJson["Day"]), ParseIntSafely(TimeJson["Hour"]), ParseIntSafely(TimeJson["Minute"]), ParseIntSafely(TimeJson["Second"]), ParseIntSafely(TimeJson["Millsecond"]));

            SpanFromDefine = DateTime.Now - TargetTime;
        }
        else
            return;
    }

    /// <summary>
    /// int.TryParse writes 0 to its out argument when the text does not parse, so unparsable fields
    /// come back as 0.
    /// </summary>
    int ParseIntSafely(LitJson.JsonData s)
    {
        int c = -1;
        int.TryParse(s.ToString(), out c);
        return c;
    }

    private void OnGUI()
    {
    }

    /// <summary>
    /// Runs at the fixed timestep, encoding local now minus SpanFromDefine, the score, the event
    /// with its toggle flag and the event members. Each color block then goes to the material at
    /// the same index. A block count unequal to Mats.Count throws ArgumentOutOfRangeException
    /// instead of painting.
    /// </summary>
    void FixedUpdate()
    {
        EncodingUtitis.EncodingTime(DateTime.Now.Subtract(SpanFromDefine));
        EncodingUtitis.EncodingScore(HostScore, VistiorScore);
        EncodingUtitis.EncodingEvent(EventID, Positive);
        EncodingUtitis.EncodingEventMember(EventPlayer, EventReferee);

        var list = EncodingUtitis.GetColorBlockList();
        if (Mats.Count - list.Count == 0)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                Mats[i].color = list[i];
            }
        }
        else
            throw new ArgumentOutOfRangeException();
    }

    /// <summary>
    /// Splits a time of day into eight digits: two each for hours, minutes and seconds, then the
    /// hundreds and tens of milliseconds. So 13:45:07.389 gives [1,3,4,5,0,7,3,8], and the last
    /// millisecond digit is dropped.
    /// </summary>
    public int[] GetDigitFromTime(System.DateTime date)
    {
        var Hour = date.Hour;
        var Min = date.Minute;
        var Sec = date.Second;
        var Msec = date.Millisecond;

        int[] out_time = new int[8]
        {
            Hour / 10, Hour % 10,
            Min / 10, Min % 10,
            Sec / 10, Sec % 10,
            Msec / 100, Msec / 10 % 10,
        };

        return out_time;
    }

    /// <summary>
    /// Rebuilds a time on today's UTC date from those digits, so [1,3,4,5,0,7,3,8] gives
    /// 13:45:07.380. Digits forming an invalid time, such as hour 25, return DateTime.MinValue.
    /// </summary>
    public System.DateTime GetDataTimeFromDigitArr(int[] DateArr)
    {
        var Utc = System.DateTime.UtcNow;
        DateTime outtime;

        try
        {
            outtime = new System.DateTime(Utc.Year, Utc.Month, Utc.Day, DateArr[0] * 10 + DateArr[1], DateArr[2] * 10 + DateArr[3], DateArr[4] * 10 + DateArr[5], DateArr[6] * 100 + DateArr[7] * 10);
        }
        catch (System.ArgumentOutOfRangeException)
        {
            return DateTime.MinValue;
        }

        return outtime;
    }

    void Update()
    {
    }

    public class ScoreInfo
    {
        public string Player;
        public string Number;
        public string Team;
        public int[] Score;
    }

    /// <summary>
    /// Deserialization target for referee pushes; Action is kept as raw JsonData and read by key in
    /// SetRefereeInfo.
    /// </summary>
    public class RefereeInfo
    {
        public string Player;
        public string Number;
        public string Team;

        /// <summary>
        /// Member names are what Enum.Parse matches in the pushed value, and the numbers become
        /// EventID.
        /// </summary>
        public enum RefereeEventType
        {
            Undefind = -1,
            Red = 0,            // 红牌
            Yellow = 1,          // 黄牌
            PenaltyShot = 3,  // 点球
            Corner = 4,        // 角球
            FreeKick = 5,       // 任意球
            Offside = 6,         // 越位
            PlayerExchange = 7,  // 球员换人
        }
        
        public LitJson.JsonData Action;

        public class ExchangeInfo
        {
            public string Player;
            public int Number;
        }
    }
}
