/*
 * Loads the scene chosen on the pause or game-over screen. Pause and GameOver store MAIN_MENU or
 * RESET_LEVEL in the static typeSelect. SelectInPause then restores normal time, loads "Main Menu"
 * or "Play", and clears the choice; a value of 0 loads nothing.
 */
using UnityEngine;

namespace Assets.Scripts.Title
{
    class LoadSence : MonoBehaviour
    {
        public static readonly byte MAIN_MENU = 1, RESET_LEVEL = 2;

        public static byte typeSelect = 0;

        void Awake()
        {
            typeSelect = 0;
        }

        void SelectInPause()
        {
            // Time is restored first because pause and game over leave timeScale at 0.
            Time.timeScale = 1;

            if (typeSelect == MAIN_MENU)
            {
                Application.LoadLevel("Main Menu");
            }
            else if (typeSelect == RESET_LEVEL)
            {
                Application.LoadLevel("Play");
            }

            typeSelect = 0;
        }
    }
}
