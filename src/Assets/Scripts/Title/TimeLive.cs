/*
 * Holds the player's life as a static value of up to 200, shown as this object's horizontal scale.
 * MinusTime takes 1 per call and, once the value reaches 0, calls EndGame on the GameOver
 * component of the same object. AddTime adds 50, capped at 200.
 */
using UnityEngine;

namespace Assets.Scripts.Title
{
    public class TimeLive : MonoBehaviour
    {
        private static readonly float MAX_LIVE = 200.0f;
        public static readonly float TIME_MINUS = 0.5f;

        private static readonly float LIVE_MINUS = 1.0f, LIVE_PLUS = 50.0f;

        private static float liveCurrent;

        private static GameOver gameover;

        private static object syncObject = new object();

        void Awake()
        {
            liveCurrent = MAX_LIVE;
            gameover = gameObject.GetComponent<GameOver>();
        }

        void Update()
        {
            gameObject.transform.localScale = new Vector3(liveCurrent / MAX_LIVE, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
        }

        public static void MinusTime()
        {
            lock (syncObject)
            {
                if (liveCurrent > 0)
                {
                    liveCurrent-=LIVE_MINUS;
                }
                else
                {
                    // From full life, 200 calls bring the value to 0 and the 201st calls EndGame;
                    // GameOver ignores the calls that follow.
                    gameover.EndGame();
                }
            }
        }

        public static void AddTime()
        {
            liveCurrent += LIVE_PLUS;

            // For example, 180 + 50 = 230 is cut back to 200.
            if(liveCurrent > MAX_LIVE)
            {
                liveCurrent = MAX_LIVE;
            }
        }
    }
}
