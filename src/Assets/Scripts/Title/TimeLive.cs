using UnityEngine;

namespace Assets.Scripts.Title
{
    public class TimeLive : MonoBehaviour
    {
        private static readonly float MAX_LIVE = 200.0f;
        public static readonly float TIME_MINUS = (float)0.5;

        private static readonly float LIVE_MINUS = (float)1.0, LIVE_PLUS = (float)50.0;

        private static float liveCurrent;

        private static GameOver gameover;

        private static object sysnObject = new object();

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
            lock (sysnObject)
            {
                if (liveCurrent > 0)
                {
                    liveCurrent-=LIVE_MINUS;
                }
                else
                {
                    gameover.EndGame();
                }
            }
        }

        public static void AddTime()
        {
            liveCurrent += LIVE_PLUS;

            if(liveCurrent > MAX_LIVE)
            {
                liveCurrent = MAX_LIVE;
            }
        }
    }
}
