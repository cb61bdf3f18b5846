/*
 * Success and error message enums for store services, kept in one static class.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Constants
{
    public static class StoreServicesInfo
    {
        /// <summary>
        /// Eight success messages, including two game-request ones that have no error counterpart.
        /// </summary>
        public enum StoreServicesSuccessMsg
        {
            SYSTEM_CONNECTION_SUCCESSFUL,
            ACHIEVEMENTS_INFO_LOADED_SUCCESSFUL,
            ACHIEVEMENT_UPDATED_SUCCESSFUL,
            ACHIEVEMENTS_RESET_SUCCESSFUL,
            PENDING_GAME_REQUESTS_DETECTED,
            GAME_REQUESTS_ACCEPTED,
            LEADERBOARDS_INFO_LOADED_SUCCESSFUL,
            LEADERBOARD_SCORE_SUBMITED_SUCCESSFUL,
        }

        /// <summary>
        /// Six errors. Positions do not pair with the success enum: index 4 here is
        /// LEADERBOARDS_INFO_LOADED_ERROR, but there it is PENDING_GAME_REQUESTS_DETECTED.
        /// </summary>
        public enum StoreServicesErrorMsg
        {
            SYSTEM_CONNECTION_ERROR,
            ACHIEVEMENTS_INFO_LOADED_ERROR,
            ACHIEVEMENT_UPDATED_ERROR,
            ACHIEVEMENTS_RESET_ERROR,
            LEADERBOARDS_INFO_LOADED_ERROR,
            LEADERBOARD_SCORE_SUBMITED_ERROR
        }
    }
}
