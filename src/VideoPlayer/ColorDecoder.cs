/*
 * Decodes match data from a list of colour blocks. Blocks 0–2 give a time, 3–4 two scores, 5 an
 * event string looked up in Decoder.DataMap, 6–7 two involved-member numbers, and 8 a verifier.
 * Start fills the event table and then fills the list with ColorCount clear colours. Each
 * UpdateColorList call overwrites the blocks and recomputes Result, which callers read through
 * DecodedData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace VideoPlayer
{
    public class ColorDecoder : MonoBehaviour
    {
        public struct DecodeResult
        {
            public TimeSpan TimeData;
            public string EventString;
            public int[] Score;
            public int[] EventInvoledMember;
            public int Verifier;
        }

        /// <summary>
        /// These values match the PipScreen strings set in SetEventMapping.
        /// </summary>
        public const string PIP_ON = "On";//画中画
        public const string PIP_OFF = "Off";
        /// <summary>
        /// UpdateResult reads indices 0 to 8, so the list needs at least 9 blocks.
        /// </summary>
        public int ColorCount = 9;

        protected QuaternaryDecodingUtilities Decoder = new QuaternaryDecodingUtilities();

        protected List<Color> ColorBlockList = new List<Color>();

        /// <summary>
        /// DecodedData returns a copy of this struct. Each update creates new Score and
        /// EventInvoledMember arrays, so earlier copies keep their old arrays.
        /// </summary>
        private DecodeResult Result;
        public DecodeResult DecodedData
        {
            get { return Result; }
        }

        void Start()
        {
            SetEventMapping();
            InitList(ColorCount);
        }

        public void UpdateColorList(List<int> HexColor)
        {
            // Before Start has called InitList the list is empty, and updates are ignored.
            if (ColorBlockList.Count <= 0)
                return;

            for (int i = 0; i < ColorBlockList.Count; i++)
            {
                // A null or empty input leaves every block unchanged, but the result is still
                // recomputed. Otherwise the input must have at least as many entries as
                // ColorBlockList, or the indexing throws.
                if (HexColor != null && HexColor.Count > 0)
                {
                    Color c = QuaternaryColorTool.FormHexColorToUnityColor(HexColor[i]);
                    ColorBlockList[i] = c;
                }
            }
            UpdateResult();
        }

        public void UpdateColorList(List<Color> List)
        {
            if (ColorBlockList.Count <= 0)
                return;

            for (int i = 0; i < ColorBlockList.Count; i++)
            {
                if (List != null && List.Count > 0)
                {
                    ColorBlockList[i] = List[i];
                }
            }
            UpdateResult();
        }

        void UpdateResult()
        {
            Result.TimeData = Decoder.GetTimeInfoFromColor(ColorBlockList[0], ColorBlockList[1], ColorBlockList[2]);
            // Two scores: block 3 first, then block 4.
            Result.Score = new int[2] { QuaternaryDecodingUtilities.FormColorToInt(ColorBlockList[3]), QuaternaryDecodingUtilities.FormColorToInt(ColorBlockList[4]) };
            Result.EventString = Decoder.GetEventFromColor(ColorBlockList[5]);
            Result.EventInvoledMember = new int[2] { QuaternaryDecodingUtilities.FormColorToInt(ColorBlockList[6]), QuaternaryDecodingUtilities.FormColorToInt(ColorBlockList[7]) };
            Result.Verifier = QuaternaryDecodingUtilities.FormColorToInt(ColorBlockList[8]);
        }

        public void InitList(int count)
        {
            // Clearing first means each call leaves exactly count clear blocks.
            if (ColorBlockList.Count > 0)
            {
                ColorBlockList.Clear();
            }
            for (int i = 0; i < count; i++)
            {
                ColorBlockList.Add(Color.clear);
            }
        }

        void SetEventMapping()
        {
            // Each event string is stored under two codes, as listed. This method sets no entry
            // for any other code.
            Decoder.DataMap[1] = "{\"CardGiven\": \"Red\"}";
            Decoder.DataMap[4] = "{\"CardGiven\": \"Red\"}";

            Decoder.DataMap[8] = "{\"CardGiven\": \"Yellow\"}";
            Decoder.DataMap[12] = "{\"CardGiven\": \"Yellow\"}";

            Decoder.DataMap[16] = "{\"Penalty\": \"PenaltyShot\"}";
            Decoder.DataMap[20] = "{\"Penalty\": \"PenaltyShot\"}";

            Decoder.DataMap[24] = "{\"Penalty\": \"Corner\"}";
            Decoder.DataMap[28] = "{\"Penalty\": \"Corner\"}";

            Decoder.DataMap[32] = "{\"Penalty\": \"FreeKick\"}";
            Decoder.DataMap[36] = "{\"Penalty\": \"FreeKick\"}";

            Decoder.DataMap[40] = "{\"Penalty\": \"Offside\"}";
            Decoder.DataMap[44] = "{\"Penalty\": \"Offside\"}";

            Decoder.DataMap[48] = "{\"PlayerExchange\": {}}";
            Decoder.DataMap[52] = "{\"PlayerExchange\": {}}";

            Decoder.DataMap[56] = "{\"PipScreen\": \"On\"}";
            Decoder.DataMap[60] = "{\"PipScreen\": \"On\"}";

            Decoder.DataMap[59] = "{\"PipScreen\": \"Off\"}";
            Decoder.DataMap[63] = "{\"PipScreen\": \"Off\"}";
        }
    }
}
