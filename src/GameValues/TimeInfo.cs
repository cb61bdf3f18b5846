/*
 * Each Vector2 holds a minimum in x and a maximum in y, e.g. MinMaxMails spans 40 to 90.
 */
using UnityEngine;

namespace GameValues {
    public static class TimeInfo {
        public static Vector2 MinMaxDronBox = new Vector2(10, 20);   //min 600-1200 sec
        public static Vector2 MinMaxMails = new Vector2(40, 90);
        public static Vector2 MinMaxCards = new Vector2(120, 480);    //min 2-8 min
    }
}
