/*
 * Keeps the coin count in a static field shown in this object's Text, and dims the aid buttons the
 * player cannot afford. Awake finds the buttons by the names Bomb, Lighting, Blood and Armor and
 * sets the count to zero on each scene load. Each AddScore or MinusScore updates the label and
 * re-checks all four costs.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Title
{
    public class Score : MonoBehaviour
    {
        public static readonly int AID_BOMB_COIN = 5, AID_LIGHTING_COIN = 15,
                                   AID_BLOOD_COIN = 10, AID_ARMOR_COIN = 10;

        private static readonly float ANPHA_DISABLE = 0.43f,
                                      ANPHA_ENABLE = 1f;

        private static GameObject bomb, lighting, blood, armor;

        private static Text coinText;

        private static int coin;

        void Awake()
        {
            coinText = GetComponent<Text>();

            bomb = GameObject.Find("Bomb");
            lighting = GameObject.Find("Lighting");
            blood = GameObject.Find("Blood");
            armor = GameObject.Find("Armor");
            coin = 0;
        }

        public static void AddScore()
        {
            coin++;
            // Appending string.Empty turns the int into its text.
            coinText.text = coin + string.Empty;
            
            Aid();
        }

        public static void MinusScore(int score)
        {
            coin -= score;
            coinText.text = coin + string.Empty;

            Aid();
        }

        public static int GetCoin()
        {
            return coin;
        }

        /// <summary>
        /// Only the counter changes; the label and buttons keep their old state until the next
        /// AddScore or MinusScore.
        /// </summary>
        public static void ResetLevel()
        {
            coin = 0;
        }

        private static void Aid()
        {
            AidItem(bomb, AID_BOMB_COIN);

            AidItem(lighting, AID_LIGHTING_COIN);

            AidItem(blood, AID_BLOOD_COIN);

            AidItem(armor, AID_ARMOR_COIN);
        }

        private static void AidItem(GameObject aid, int aidCoin)
        {
            Image image = aid.GetComponent<Image>();
            Color tmp = image.color;

            // For example, with 12 coins the bomb (5), blood (10) and armor (10) buttons are
            // enabled and lightning (15) is dimmed. Dimmed buttons also stop receiving raycasts,
            // so they cannot be dragged.
            if (coin >= aidCoin)
            {
                tmp.a = ANPHA_ENABLE;
                image.color = tmp;
                image.raycastTarget = true;
            }
            else
            {
                tmp.a = ANPHA_DISABLE;
                image.color = tmp;
                image.raycastTarget = false;
            }
        }
    }
}
