/*
 * Keeps the selected level index and the level data, which are read once from JSON into a lazily
 * created single instance, and records scores through PlayPre. A new best for the selected level
 * is stored. Only then is the sum of all levels' bests sent as an HTTP request built from Global's
 * URL format.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Assets.Scripts.Level
{
    public class ManagerLevel
    {
        private int levelSelect;
        private List<Level> levels;
        private bool openLevel;

        private ReadVsWriteJsonLevel exeJson;

        private static ManagerLevel managerLevel;

        private PlayPre playPre;

        private ManagerLevel()
        {
            // Stays -1 until SetLevelSelect; GetSpeed indexes the list with it, so a level must be
            // selected before calling it.
            levelSelect = -1;
            playPre = PlayPre.GetInstance();
            exeJson = new ReadVsWriteJsonLevel();
            levels = exeJson.Read();
        }

        public static ManagerLevel GetInstance()
        {
            if (managerLevel == null)
            {
                managerLevel = new ManagerLevel();
            }
            return managerLevel;
        }

        public void SetOpenLevel(bool openLevel)
        {
            this.openLevel = openLevel;
        }

        public bool IsOpenLevel()
        {
            return openLevel;
        }

        public void SetLevelSelect(int levelSelect)
        {
            this.levelSelect = levelSelect;
        }

        public int GetLevelSelect()
        {
            return levelSelect;
        }

        public List<Wave> GetWaves(int level)
        {
            return levels[level].waves;
        }

        public float GetSpeed()
        {
            return levels[levelSelect].speed;
        }

        /// <summary>
        /// Cap nhat diem
        /// </summary>
        /// <param name="score"></param>
        public void UpdateScoreLevel(int score)
        {
            int bestScore = playPre.GetBestScore(levelSelect);
            // Only a strict improvement is stored and uploaded; an equal score does nothing.
            if (bestScore < score)
            {
                playPre.SetBestScore(levelSelect, score);
                UpHighScore(GetTotalScore());
            }
        }

        private void UpHighScore(int score)
        {
            string url, userName;
            string email = UnityEngine.PlayerPrefs.GetString(Global._pf_email);
            userName = UnityEngine.PlayerPrefs.GetString("_pf_email");

            // The user name falls back to "Player" when the stored string is null or empty.
            if (string.IsNullOrEmpty(userName))
                userName = "Player";

            // The score, escaped name, device identifier, escaped email and Global.id fill the
            // format's slots in that order.
            url = string.Format(Global.url_up, score + string.Empty, System.Uri.EscapeDataString(userName), SystemInfo.deviceUniqueIdentifier, System.Uri.EscapeDataString(email), Global.id);
            // The request is started, and its result is not read here.
            new WWW(url);
        }

        /// <summary>
        /// Ham laasy diem cao nhat truoc khi choi
        /// </summary>
        /// <returns></returns>
        public int GetBestScoreBefore()
        {
            return playPre.GetBestScore(levelSelect);
        }

        /// <summary>
        /// Ham lay tong diem cao nhat
        /// </summary>
        /// <returns></returns>
        public int GetTotalScore()
        {
            int totalScore = 0;
            // Sums the stored best for every loaded level, from index 0 to levels.Count - 1.
            for (int i = 0; i < levels.Count; i++)
            {
                totalScore += playPre.GetBestScore(i);
            }
            return totalScore;
        }
    }

}
