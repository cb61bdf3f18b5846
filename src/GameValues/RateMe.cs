/*
 * RateMe thresholds kept as mutable statics; the time values are seconds, e.g. 24 * 60 * 60 =
 * 86400 and 48 * 60 * 60 = 172800.
 */
using UnityEngine;

namespace GameValues {
    public static class RateMe {
        public static int NumSessionsFirstDay = 2;
        public static int NumSecondsFirstDay = 4 * 60;  //sec
        public static int SecondsAfterFirstDay = 24 * 60 * 60; //sec
        public static int SecondsfterFirstDayPopUpShown = 48 * 60 * 60;  //sec
        public static float CalmConditionsDelay = 0.5f;  //sec
    }
}
