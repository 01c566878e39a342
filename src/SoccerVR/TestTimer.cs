/*
 * Replaces the shared TimerExecutor clock with a simulated one. It starts at a date set in the
 * inspector and runs Speed times faster than real time.
 */
using System;
using System.Collections;

using UnityEngine;

namespace SoccerVR 
{
    public class TestTimer : MonoBehaviour 
    {
        protected DateTime Unix = new DateTime(1970, 1, 1, 0, 0, 0);
        [Range(1970, 5000)]
        public int BeginYear = 1970;
        [Range(1, 12)]
        public int BeginMonth = 1;
        [Range(1, 30)]
        public int BeginDay = 1;
        [Range(0, 23)]
        public int BeginHour;
        [Range(0, 59)]
        public int BeginMins;
        [Range(0, 59)]
        public int BeginSecnods;
        [Range(1, 50)]
        public int Speed = 1;
        protected DateTime now;
        public string CurTime;
        private void Awake()
        {
            now = new DateTime(BeginYear, BeginMonth, BeginDay, BeginHour, BeginMins, BeginSecnods);
            TimerExecutor.TimeProducer = GetTimer;
            StartCoroutine(AddTime());
        }

        long GetTimer()
        {
            // Milliseconds from 1970-01-01 to the simulated time, with no time zone conversion; a
            // start of 1970-01-01 00:00:01 gives 1000.
            return (long)(now - Unix).TotalMilliseconds;
            
        }

        IEnumerator AddTime()
        {
            var time = 0.5f;
            var wait = new WaitForSeconds(time);

            while (true)
            {
                // Every half second of real time adds 0.5 × Speed seconds, so Speed 4 advances two
                // simulated seconds per tick. CurTime is only a display copy.
                now = now.AddSeconds(time * Speed);
                CurTime = now.ToString("yyyy-MM-dd hh：mm：ss");
                yield return wait;
            }
        }
    }
}
