/*
 * Reads a time code and event data that are encoded as colored blocks in video frames. Start adds
 * a grid or linear fetcher, which places a quad showing the source texture on the ColorBlock
 * layer, plus an orthographic camera that renders that layer into an offscreen target. After each
 * camera render, OnFetchPixel samples the source at the fetcher's points, FetchColorData quantizes
 * the colors and passes them to a ColorDecoder, and the resulting timestamp is what the delegate
 * from GetTime returns. Changed event strings are turned into JSON and queued into VRData.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SoccerVR;
using LitJson;

namespace VideoPlayer
{
    public class FootballTimeCodec : ITimeCodec
    {
        /// <summary>
        /// Added to every decoded time, so a decoded 12:00 on the startup day comes out as 04:00.
        /// </summary>
        readonly static TimeSpan CaptionTimeOffset = new TimeSpan(-08, 00, 00);

		Camera _camera;
		bool ForbinFetch;

        /// <summary>
        /// When false, Start adds the ColorDecoder at once; when true it is only created on the
        /// first fetch.
        /// </summary>
        public bool IsPublicCode { get; set; }

		/// <summary>
		/// Last completed decode in milliseconds, which is what GetFetchResult returns.
		/// </summary>
		long timeCodeResult;
		Vector2[] Positions;

		RenderTexture Target;
		Texture2D RenderTarget;
        Texture SourceTexture;
        Renderer TargetRender;
		Material TargetMaterial;
		Mesh TargetMesh;
		Rect rFetch;

		/// <summary>
		/// Capture area in source pixels; Rect.zero means the whole frame is used.
		/// </summary>
		Rect ReadArea = Rect.zero;

        private ColorDecoder NewDecoder;

        /// <summary>
        /// Working result of the latest decode; it stays -1 until one succeeds and keeps its value
        /// when FetchTimeData's checksum fails.
        /// </summary>
        long tempResult = -1;
		int frameCount = 0;
		/// <summary>
		/// Static, so all instances write their per-point values into the same array, sized by
		/// whichever Start ran last.
		/// </summary>
		public static int[] Results;

        /// <summary>
        /// Start fills it with ten clear colors; with nine sample points the tenth entry is never
        /// overwritten.
        /// </summary>
        public List<Color> Buffers = new List<Color>();

        void Start ()
        {
			for (int i = 0; i <= 9; i++) { Buffers.Add (Color.clear); }

			// ColorFecther must already be set here. The render targets come before SetPosition
			// because the points are derived from the target size, and SetupMesh must run before
			// any capture rect is applied, since that writes to TargetMaterial.
			IColorFetchor LinerFetcher = ColorFecther == ColorFetcherType.Grid ? (IColorFetchor)gameObject.AddComponent<GridFetcher> () : gameObject.AddComponent<LinerTimeCodecFetch> ();
			LinerFetcher.CreateRenderTarget (out Target, out RenderTarget);
			LinerFetcher.SetupMesh (SourceTexture, out TargetRender, out TargetMaterial);
			Positions = LinerFetcher.SetPosition (RenderTarget);

			rFetch = new Rect (0, 0, Target.width, Target.height);

			SetCameraEvent ();
			// A zero ReadArea maps the whole source (scale 1, offset 0); a stored area is
			// converted to UV here only if a source texture already exists, otherwise SetSource
			// applies it later.
			if (ReadArea == Rect.zero) {
				SetCaptureRect (Vector3.one, Vector3.zero);
		    } else if (SourceTexture) {
				Rect r = new Rect (ReadArea.position, ReadArea.size);
                VideoUtility.PixelToUV(new Vector2(SourceTexture.width, SourceTexture.height), ref r);
                SetCaptureRect(r.size, r.position);
            }
			Results = new int[Positions.Length];

            if (!IsPublicCode)
            {
                NewDecoder = gameObject.AddComponent<ColorDecoder>();
            }
        }

		/// <summary>
		/// Unity calls this after the camera on this object renders, so sampling happens once per
		/// rendered frame.
		/// </summary>
		public void OnPostRender(){
			OnFetchPixel (_camera);
		}

        /// <summary>
        /// The view is 0.64 units tall (orthographic size 0.32) and 9 times as wide, 5.76, matching
        /// the linear fetcher's quad and its 576 by 64 target; only the ColorBlock layer is drawn
        /// and nothing is cleared.
        /// </summary>
        private void SetCameraEvent ()
        {
            _camera = gameObject.AddComponent<Camera>();
            _camera.orthographic = true;
			_camera.targetTexture = Target;
			_camera.aspect = 9;
			_camera.depth = -3f;
			_camera.orthographicSize = 0.32f;
            _camera.clearFlags = CameraClearFlags.Nothing;
            _camera.cullingMask = 1 << LayerMask.NameToLayer("ColorBlock");
        }

		public void ForceRenderNow(){
			frameCount = 20;
		}
        /// <summary>
        /// Before Start has created TargetMaterial, the area is only stored and applied later.
        /// </summary>
        public override void SetCodecRect(Vector2 Origin, Vector2 Size, Vector2 resolution) {
            ReadArea = new Rect(Origin, Size);

            if (TargetMaterial) {
                Rect origin_rect = new Rect(Origin, Size);
                VideoUtility.PixelToUV(resolution, ref origin_rect);
                SetCaptureRect(origin_rect.size, origin_rect.position);
            }
        }

		/// <summary>
		/// Must run as a coroutine; fetching stays paused until the wait condition is met.
		/// </summary>
		public IEnumerator HaltForTask(WaitUntil Task)
		{
			ForbinFetch = true;
			yield return Task;
			ForbinFetch = false;
		}
        public override void ReleaseSource()
        {
           // Destroys the whole object, so the camera, fetcher, decoder and quad child go with it.
           Destroy(this.gameObject);
        }

        public override void SetTimeOffset(long InitTime)
        {
            // Keeps only whole days of the millisecond value; for example 129,600,000 ms (1.5
            // days) gives StartupDay 1.
            StartupDay = TimeSpan.FromMilliseconds(InitTime).Days;
            
        }

        int StartupDay;

        /// <summary>
        /// Re-applies a stored read area against the new texture size, because the UV rect depends
        /// on the resolution.
        /// </summary>
        public override void SetSource(Texture txd) {
            SourceTexture = txd;
            if ( ReadArea != Rect.zero ) {
                SetCodecRect(ReadArea.position, ReadArea.size, new Vector2(txd.width, txd.height));
            }

            if ( TargetMaterial ) {
                TargetMaterial.SetTexture("_MainTex", SourceTexture);
            }
        }

		/// <summary>
		/// Reads each sampling position as the camera shows it: the capture rect of the source
		/// stretched over the whole target. Only a Texture2D source can be read.
		/// </summary>
		void OnFetchPixel (Camera cam)
		{
			Texture2D src = SourceTexture as Texture2D;
			if (ForbinFetch || !src) return;
			Vector2 uv = TargetMaterial.GetTextureOffset ("_MainTex"), scale = TargetMaterial.GetTextureScale ("_MainTex");
			// With offset 0 and scale 1, the linear point (32, 32) in the 576 by 64 target maps to
			// source pixel (32/576 × 1920, 32/64 × 1080) = (106, 540) on a 1920 by 1080 frame.
			foreach (Vector2 p in Positions)
				RenderTarget.SetPixel (Mathf.CeilToInt (p.x), Mathf.CeilToInt (p.y), src.GetPixel ((int)((uv.x + scale.x * p.x / RenderTarget.width) * src.width), (int)((uv.y + scale.y * p.y / RenderTarget.height) * src.height)));
			FetchColorData ();
			// The public result changes only after decoding has finished.
			timeCodeResult = tempResult;
        }
        private void FetchColorData()
        {
            // Reads back the pixels just written and reduces each one to a 0 to 9 value in
            // Results.
            for (int i = 0; i < Positions.Length; i++)
            {
                Buffers[i] = RenderTarget.GetPixel(Mathf.CeilToInt(Positions[i].x), Mathf.CeilToInt(Positions[i].y));
                Results[i] = ParseColor(Buffers[i]);
            }
            if (!NewDecoder)
                NewDecoder = gameObject.AddComponent<ColorDecoder>();

            NewDecoder.UpdateColorList(Buffers);
            // The decoded time of day is added to the startup day and shifted by
            // CaptionTimeOffset, giving milliseconds.
            tempResult = (long)(new TimeSpan(StartupDay, 0, 0, 0) + NewDecoder.DecodedData.TimeData + CaptionTimeOffset).TotalMilliseconds;

            // Event JSON is handled only when the string differs from the last one, so an event
            // repeated across frames is queued once.
            if (EventString != NewDecoder.DecodedData.EventString)
            {
                EventString = NewDecoder.DecodedData.EventString;
                JsonData jsonData = GetEventJsonData(NewDecoder.DecodedData);

                var Jsonkeys = jsonData.Keys;

                if (Jsonkeys.Contains("Path") && Jsonkeys.Contains("Data"))
                {
                    JsonData Path = jsonData["Path"];
                    JsonData DataJson = jsonData["Data"];
                    Data dt = new Data();
                    // Queued entries carry timestamp -1 and the Data value serialized back to
                    // JSON.
                    dt.timestamp = -1;
                    dt.path = Path.ToString();
                    dt.value = DataJson.ToJson();
                    VRSingleton<VRData>.Instance.EnqueueToContainer(dt);
                }
            }

        }

        /// <summary>
        /// Returns an empty JsonData for an empty event string. Otherwise only a PipScreen key
        /// becomes a Path and Data pair, and Ts is always added, so events without PipScreen are
        /// not queued.
        /// </summary>
        public JsonData GetEventJsonData(ColorDecoder.DecodeResult Result)
        {
            JsonData originData = new JsonData();
            JsonData dstData = new JsonData();
            JsonData dataSetJson = new JsonData();

            if (!string.IsNullOrEmpty(Result.EventString))
            {
                dataSetJson = JsonMapper.ToObject(Result.EventString);
            }
            else
            {
                return dataSetJson;
            }
            //原JSON解析
            if (dataSetJson.Keys.Contains("PipScreen"))
            {
                originData["Path"] = "Data/GameInformation/RealTime/Push/PipScreen";
                originData["Data"] = dataSetJson["PipScreen"].ToString();
            }
            originData["Ts"] = TimerExecutor.GetNowLocalUnixTime().ToString();

            return originData;
        }
        /// <summary>
        /// Finds a Name by matching the Number field in the first team entry when isHost, else the
        /// second; needs at least two entries and returns an empty string on any miss.
        /// </summary>
        string getPlayerNameById(int id, bool isHost)
        {
            string pos = "Data/GameInformation/RealTime/Pull_Push/TeamPlayerInformation";
            if (!VRSingleton<VRData>.Instance.ExistWithPath(pos))
            {
                return string.Empty;
            }
            var playerList = VRSingleton<VRData>.Instance.GetResultWithPath(pos).ToString();
            JsonData jsonData = JsonMapper.ToObject(playerList);
            string teamPlayerName = null;
            object teamPlayer = null;
            if (jsonData.Count > 1)
            {
                if (isHost)
                {
                    teamPlayer = jsonData[0];
                }
                else
                {
                    teamPlayer = jsonData[1];

                }
                JsonData jsonPlayer = new JsonData();
                if ((jsonPlayer = (JsonData)teamPlayer).Keys.Contains("Player"))
                {
                    jsonPlayer = jsonPlayer["Player"];
                    for (int i = 0; i < jsonPlayer.Count; i++)
                    {
                        JsonData temp = jsonPlayer[i];
                        if (temp["Number"].ToString() == id.ToString())
                        {
                            teamPlayerName = temp["Name"].ToString();
                            return teamPlayerName;
                        }
                    }
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Alternative decode: digits 0 to 7 form HHMMSS plus tenths and hundredths of a second,
        /// and digit 8 must equal (sum of digits 0 to 7 + 4) mod 10. For 1,2,3,4,5,6,7,8 the sum is
        /// 36, so the check digit must be 0, giving 12:34:56.780.
        /// </summary>
        private void FetchTimeData()
        {
            for (int i = 0; i < Positions.Length; i++)
            {
                Buffers[i] = RenderTarget.GetPixel(Mathf.CeilToInt(Positions[i].x), Mathf.CeilToInt(Positions[i].y));
                Results[i] = ParseColor(Buffers[i]);
            }
            var current = DateTime.Now;
            try
            {
                int chk = (Results[0] + Results[1] + Results[2] + Results[3] + Results[4] + Results[5] + Results[6] + Results[7] + 4) % 10;

                if (Results[8] == chk)
                {
                    TimeSpan CurDt = new TimeSpan(StartupDay, Results[0] * 10 + Results[1], Results[2] * 10 + Results[3], Results[4] * 10 + Results[5], Results[6] * 100 + Results[7] * 10);
                    
                    tempResult = (long)(CurDt + CaptionTimeOffset ).TotalMilliseconds;
                }
            }
            catch (Exception error)
            {
                // Any exception is logged and tempResult keeps its previous value.
                Debug.LogException(error);
            }
        }

		/// <summary>
		/// Tiling and offset choose the part of the source the quad shows, and OnFetchPixel reads
		/// the same values back to sample.
		/// </summary>
		void SetCaptureRect(Vector2 tilling, Vector2 Offset)
		{
			TargetMaterial.SetTextureOffset("_MainTex", Offset);
			TargetMaterial.SetTextureScale("_MainTex", tilling);
		}

        /// <summary>
        /// Replaces the caller's delegate only when it is non-null, so a null reference stays null.
        /// </summary>
        public override void GetTime(ref Func<long> _FetchAction)
        {
            if (_FetchAction != null)
            {
                _FetchAction = GetFetchResult;
            }
        }


        string EventString;

        /// <summary>
        /// Sums three quantized channels, giving 0 to 9; for example (0.5, 1, 0) becomes 2 + 3 + 0
        /// = 5.
        /// </summary>
        int ParseColor(Color x)
        {
            int result = parseChannel(x.r) + parseChannel(x.g) + parseChannel(x.b);
            return result; 
        }

        /// <summary>
        /// Logs a warning on every call, with the time shown as local time.
        /// </summary>
        long GetFetchResult()
        {
            Debug.LogWarningFormat("[TimeCodec]Video Time: {0}, UnixTimespan: {1}", TimerExecutor.UnixToLocalTime(timeCodeResult).ToString("yy-MM-dd HH:mm:ss"), timeCodeResult);
            return timeCodeResult;
        }

        /// <summary>
        /// Maps 0 to 255 into four bands with cut points 60, 120 and 180; a channel above 1 yields
        /// more than 255, matches no band and is returned unchanged.
        /// </summary>
        int parseChannel(float ch)
        {
            int result = 0;
            result = (int)(ch * 255);
            if (result <= 60)
            {
                result = 0;
            }
            else if (result > 60 && result <= 120)
            {
                result = 1;
            }
            else if (result > 120 && result <= 180)
            {
                result = 2;
            }
            else if (result > 180 && result <= 255)
            {
                result = 3;
            }
            return result;
        }
    }
}
