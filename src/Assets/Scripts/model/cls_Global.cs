/*
 * Holds the leaderboard entry record parsed from server XML, a two-resolution enum, and the static
 * URL templates, game id and PlayerPrefs keys that HighScore reads.
 */
using UnityEngine;

namespace Assets.Scripts.Level
{
    public struct InfoPlayer
    {
        public string Id;
        public string Name;
        public string Score;
        public string Email;
        public string Mark;
        public string Pos;
    }

    public enum ManHinh
    {
        x480x800,
        x800x480
    }

    public class Global
    {
        /// <summary>
        /// Slots: {0} score, {1} name, {2} device identifier, {3} email, {4} game id.
        /// </summary>
        public static string url_up = "http://score.example:8089/sc/score.jsp?partner_id=1&game_id={4}&score={0}&name={1}&mark={2}&email={3}";

        /// <summary>
        /// The page number is appended after {0} is filled.
        /// </summary>
        public static string url_top = "http://score.example:8089/sc/GetDC?game_id={0}&page=";

        public static string url_get = "http://score.example:8089/sc/getDiem?game_id={0}&mark=";

        public static int id = 451;
        public static string _pf_my_page = "my_page";
        public static string _pf_max_score = "max_score";
        public static string _pf_email = "email";
    }
}
