/*
 * Tracks the life of one armor piece, which starts at 45 of a 50 maximum. Each MinusTime takes 1
 * and shrinks the object's x scale. Once the value reaches 0, MinusTime sets deleteArmor for other
 * code to act on, and ResetTimeLineArmor restores the starting state for reuse.
 */
using UnityEngine;

namespace Assets.Scripts.Title
{
    public class TimeLiveArmor : MonoBehaviour
    {
        private static readonly float MAX_LIVE = 50.0f;
        public static readonly float TIME_MINUS = 0.5f;

        private static readonly float LIVE_MINUS = 1.0f;

        private float liveCurrent;

        public bool deleteArmor;

        void Start()
        {
            deleteArmor = false;
            liveCurrent = MAX_LIVE * 0.9f;
        }

        public void MinusTime()
        {
            // From 45, 45 calls bring the value to 0 with scale 0, and the next call sets
            // deleteArmor.
            if (liveCurrent > 0)
            {
                liveCurrent -= LIVE_MINUS;
                gameObject.transform.localScale = new Vector3(liveCurrent / MAX_LIVE, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
            }
            else
            {
                deleteArmor = true;
            }
        }

        public void ResetTimeLineArmor()
        {
            deleteArmor = false;
            liveCurrent = MAX_LIVE * 0.9f;
            gameObject.transform.localScale = new Vector3(liveCurrent / MAX_LIVE, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
        }
    }
}
