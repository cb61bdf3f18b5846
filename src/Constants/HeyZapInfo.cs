/*
 * Ten result codes kept in a static class, all named in lower case, so ToString on a member
 * returns exactly that lower-case name.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Constants
{
    public static class HeyZapInfo
    {
        public enum ResultCodes
        {
            show,
            hide,
            click,
            failed,
            available,
            fetched_failed,
            audio_starting,
            audio_finished,
            incentivized_result_complete,
            incentivized_result_incomplete,
        }
    }
}
