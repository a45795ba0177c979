/*
 * Holds named string constants for notification names, preference keys and object tags, plus
 * mutable static flags that act as shared game state between behaviours. Scripts communicate
 * through these flags: one sets a request such as canGenerateBlack, and a generator polls and
 * clears it. ResetVariables restores the per-round flags.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class Constants
    {
        public const string GENERATE_TILE = "GenerateTile";
        public const string CHANGE_POSITION = "ChangePosition";
        public const string IS_GAME_OVER = "CheckGameOver";

		public const string BEST_SCORE_PREF = "bestScore";
		public const string SOUND_PREF = "sound_pref";
		public const string MUSIC_PREF = "music_pref";
		public const string RATE_PREF = "rate_pref";

        public const string TILE_GENERATOR_CHECK_TAG = "TileGeneratorDetector";
        public const string WHITE_TILE_TAG = "WhiteTile";
        public const string BLACK_TILE_TAG = "BlackTile";
        public const string GAME_OVER_DETECTOR = "GameOverDetector";
        public const string PAUSE_BUTTON_TAG = "PauseButton";
        public const string RESTART_BUTTON_TAG = "RestartButton";
        public const string HOME_BUTTON_TAG = "HomeButton";
        public const string RESUME_BUTTON_TAG = "ResumeButton";

		public static int showAds = 0;

        public static bool isGameOver = false;
        public static bool isGamePaused = false;
        /// <summary>
        /// Acts as a one-shot request. BlackTileGenerator clears it in FixedUpdate before spawning,
        /// so each set to true yields one tile.
        /// </summary>
        public static bool canGenerateBlack = false;
        public static bool canGenerateWhiteNormal = false;
        public static bool canGenerateWhite = false;
        public static bool canGenerateWhiteTwo = false;
        public static bool isShowingTimeController = false;
        public static bool isSoundOn = false;
        public static bool isMusicOn = false;

        public static float tileVelocity = 0f;

        /// <summary>
        /// Leaves isShowingTimeController, isSoundOn, isMusicOn and showAds untouched, so those
        /// values carry over across resets.
        /// </summary>
        public static void ResetVariables()
        {
            isGameOver = false;
            isGamePaused = false;
            canGenerateBlack = false;
            canGenerateWhite = false;
            canGenerateWhiteNormal = false;
            canGenerateWhiteTwo = false;
            tileVelocity = 0f;
        }
    }
}
