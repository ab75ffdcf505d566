/*
 * Shows or hides the child named "EffectAttack" on house cells for bird groups from DelegateBFS.
 * Only groups of three or more birds count, both for lighting cells and for CheckHaveBirdAttack,
 * which BoardManager uses as its game-over test. The argument-free TurnOff is called before each
 * TurnOn so that stale highlights clear.
 */
using Assets.Scripts.ManagerBirdVsZombie;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts
{
    public class EffectAttack
    {
        public EffectAttack() {
        }

        public void TurnOn (List<List<Bird>> listOfListBird)
        {
            for (int i = 0; i < listOfListBird.Count; i ++) {
                List<Bird> lsBirdCanMove = listOfListBird[i];
                if (lsBirdCanMove.Count >= 3)
                {
                    for (int j = 0; j < lsBirdCanMove.Count; j++)
                    {
                        // The cell index is x + y * NUMBER_HOUSE_BIRD_HOR, e.g. x=2, y=5 gives 22,
                        // matching the layout in BoardManager.AddFloor.
                        int index = lsBirdCanMove[j].GetX() + lsBirdCanMove[j].GetY() *
                            BoardManager.NUMBER_HOUSE_BIRD_HOR;
                        BoardManager.lsHouseBird[index].transform.FindChild("EffectAttack").gameObject.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Kiem tra xem con Bird nao tan cong Zombie duoc khong ?
        /// </summary>
        /// <param name="listOfListBird"></param>
        /// <returns></returns>
        public bool CheckHaveBirdAttack (List<List<Bird>> listOfListBird) {
            // Returns false for an empty list or when every group has fewer than three birds.
            bool haveBirdAttack = false;
            for (int i = 0; i < listOfListBird.Count; i++)
            {
                List<Bird> lsBirdCanMove = listOfListBird[i];
                if (lsBirdCanMove.Count >= 3) {
                    haveBirdAttack = true;
                    break;
                }
            }
            return haveBirdAttack;
        }

        public void TurnOff(List<Bird> lsBirdCanMove)
        {
            StateEffectListBird(lsBirdCanMove, false);
        }

        public void TurnOff()
        {
            // Resets all cells, 28 on the 4-by-7 board, whatever their previous state.
            for (int i = 0; i < BoardManager.lsHouseBird.Length; i++)
            {
                BoardManager.lsHouseBird[i].transform.FindChild("EffectAttack").gameObject.SetActive(false);
            }
        }

        void StateEffectListBird(List<Bird> lsBirdCanMove, bool state)
        {
            // Groups below three are left untouched, matching TurnOn.
            if (lsBirdCanMove.Count >= 3)
            {
                for (int i = 0; i < lsBirdCanMove.Count; i++)
                {
                    int index = lsBirdCanMove[i].GetX() + lsBirdCanMove[i].GetY() *
                        BoardManager.NUMBER_HOUSE_BIRD_HOR;
                    BoardManager.lsHouseBird[index].transform.FindChild("EffectAttack").gameObject.SetActive(state);
                }
            }
        }
    }
}
