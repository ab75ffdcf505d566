/*
 * Wraps Unity PlayerPrefs for a few saved flags and per-level values behind a lazily created
 * singleton. Each getter supplies a default, so a missing key reads as INPUT_NAME, FIRST_PLAY,
 * LOCK, or a best score of 0.
 */
using UnityEngine;

namespace Assets.Scripts.Level
{
    public class PlayPre
    {
        private static PlayPre playPre;

        /// <summary>
        /// The three pairs share the values 0 and 1, so compare a result only with the constants of
        /// its own pair.
        /// </summary>
        public static readonly int INPUT_NAME = 0, DID_INPUT_NAME = 1,
                                   FIRST_PLAY = 0, ISNT_FIRST_PLAY = 1,
                                   LOCK = 0, UN_LOCK = 1;

        private PlayPre() { }

        public static PlayPre GetInstance()
        {
            if (playPre == null)
            {
                playPre = new PlayPre();
            }
            return playPre;
        }

        public void ResetPlayPre()
        {
            // Deletes every PlayerPrefs key of the application, not only the ones this class
            // writes.
            PlayerPrefs.DeleteAll();
        }

        public void SetPreInputName()
        {
            PlayerPrefs.SetInt("INPUT_NAME", DID_INPUT_NAME);
        }

        public int GetPreInputName()
        {
            return PlayerPrefs.GetInt("INPUT_NAME", INPUT_NAME);
        }

        public void SetFirstPlay()
        {
            PlayerPrefs.SetInt("FIRST_PLAY", ISNT_FIRST_PLAY);
        }

        public int GetFirstPlay()
        {
           return PlayerPrefs.GetInt("FIRST_PLAY", FIRST_PLAY);
        }

        public void SetUnlock(int level)
        {
            // Per-level keys append the level number, so level 3 uses "LOCK3" and "BESTER3".
            PlayerPrefs.SetInt("LOCK" + level, UN_LOCK); 
        }

        public int GetLockLevel(int level)
        {
            return PlayerPrefs.GetInt("LOCK" + level, LOCK);
        }

        public void SetBestScore(int level, int score)
        {
            PlayerPrefs.SetInt("BESTER" + level, score);
        }

        public int GetBestScore(int level)
        {
            return PlayerPrefs.GetInt("BESTER" + level, 0);
        }
    }
}
