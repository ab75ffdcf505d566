/*
 * Lets the player drag armor pieces onto the field from a pool that grows on demand. A drag
 * reactivates the first inactive pooled armor or instantiates a new one, and the armor follows the
 * pointer. On release, its collider is turned on, its y is snapped to the nearest zombie row, and
 * the armor cost is deducted. ResetLevel deactivates every pooled armor so later drags reuse them.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Assets.Scripts.ManagerBirdVsZombie;
using System.Collections.Generic;
using System;

namespace Assets.Scripts.Title
{
    public class DragArmor : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public GameObject armor, line;

        private GameObject lineSpawn, armorAttack;

        /// <summary>
        /// Every armor ever spawned by this component; inactive entries are free for reuse, and
        /// armorAttack is the one being dragged.
        /// </summary>
        private List<GameObject> armors;

        void Start()
        {
            armors = new List<GameObject>();
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            bool createNew = true;

            for (int x = 0; x < armors.Count; x++)
            {
                if (armors[x].active == false)
                {
                    createNew = false;
                    armorAttack = armors[x];
                    // A reused armor keeps its collider off while it is dragged; OnEndDrag
                    // switches it back on.
                    armorAttack.GetComponent<BoxCollider2D>().enabled = false;
                    armorAttack.SetActive(true);
                    break;
                }
            }

            if (createNew == true)
            {
                armorAttack = Instantiate(armor);
                armors.Add(armorAttack);
            }
            
        }

        public void OnDrag(PointerEventData eventData)
        {
            armorAttack.transform.position = Camera.main.ScreenToWorldPoint(eventData.position);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            Vector2 posArmor;
            int posY;

            armorAttack.GetComponent<BoxCollider2D>().enabled = true;

            posArmor = armorAttack.transform.position;

            // Gives the row index from the height above row 0, rounded to the nearest whole row.
            // For example, a y that is 2.6 row spacings above Row0_Y gives 3, and a y below row 0
            // can give a negative index.
            posY = Convert.ToInt32((posArmor.y - ZombieManager.Row0_Y) / ZombieManager.DISTANCE_ZOMBIE_HOR);

            if (posY < 0)
            {
                // Negative indices clamp to row 0; both branches subtract 0.2 from the row's y.
                armorAttack.transform.position = new Vector2(armorAttack.transform.position.x, ZombieManager.Row0_Y - 0.2f);
            }
            else
            {
                armorAttack.transform.position = new Vector2(armorAttack.transform.position.x, posY * ZombieManager.DISTANCE_ZOMBIE_HOR + ZombieManager.Row0_Y - 0.2f);
            }

            Score.MinusScore(Score.AID_ARMOR_COIN);
        }

        public void ResetLevel()
        {
            for(int x = 0; x < armors.Count; x++)
            {
                armors[x].SetActive(false);
            }
        }
    }
}
