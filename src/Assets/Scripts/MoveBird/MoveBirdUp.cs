/*
 * Slides an unbroken stack of birds up one grid column after a touch.
 * StrateryMoveBird.CheckMoveBird calls the steps in order: collect, sort by increasing Y, cut at
 * the first gap, look up house heights, then update rows, names and SingletonPosBird occupancy.
 * Move then animates the birds upward.
 */
using Assets.Scripts.ManagerBirdVsZombie;
using Assets.Scripts.PosBird;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.MoveBird
{
    /// <summary>
    /// MoveBird up
    /// </summary>
    public class MoveBirdUp: StrateryMoveBird
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xBirdTouch">Position x of bird is touching</param>
        /// <param name="yBirdTouch">Position y of bird is touching</param>
        public MoveBirdUp(int xBirdTouch, int yBirdTouch)
        {
            this.xBirdTouch= xBirdTouch;
            this.yBirdTouch= yBirdTouch;
        }

        /// <summary>
        /// Add birds can move
        /// </summary>
        protected override void AddBirdCanMove()
        {
            // Keeps only birds in the touched column at or above the touched row, including the
            // touched bird itself.
            lsBirdCanMove.Clear();
            for (int i = 0; i < spawnBirds.Count; i++)
            {
                if (spawnBirds[i].GetX() == xBirdTouch && spawnBirds[i].GetY() >= yBirdTouch)
                {
                    lsBirdCanMove.Add(spawnBirds[i]);
                }
            }
        }


        /// <summary>
        /// Arrange pos of bird
        /// </summary>
        protected override void ArrangePosBird()
        {
            lsBirdCanMove.Sort(Bird.CompareIncreaseY);
        }


        /// <summary>
        /// Delete bird can't move
        /// </summary>
        protected override void DeleteBirdCantMove()
        {
            // With no gap the stack ends on the top row, NUMBER_HOUSE_BIRD_VER - 1. Otherwise the
            // first bird not at yBirdTouch + i blocks the stack, which stops one row below it.
            // Example: touched at 2 with birds at 2, 3, 6, index 2 holds 6 instead of 4, so
            // deadlinePositionMove is 5 and yDelete is 6.
            deadlinePositionMove = BoardManager.NUMBER_HOUSE_BIRD_VER - 1;
            int yDelete= 1000;
            for (int i = 0; i < lsBirdCanMove.Count; i++)
            {
                if (yBirdTouch + i != lsBirdCanMove[i].GetY())
                {
                    deadlinePositionMove= lsBirdCanMove[i].GetY() - 1;
                    yDelete = lsBirdCanMove[i].GetY();
                    break;
                }

            }

            if (yDelete != 1000)
            {
                // Removes the blocker and anything above it, which leaves 2 and 3 in the example.
                for (int i = lsBirdCanMove.Count - 1; i >= 1; i--)
                {
                    if (lsBirdCanMove[i].GetY() >= yDelete)
                    {
                        lsBirdCanMove.RemoveAt(i);
                    }
                }
            }

        }


        /// <summary>
        /// Change pos VS name bird
        /// </summary>
        protected override void ChangePosVsNameBird()
        {
            int countBirdMove = lsBirdCanMove.Count;
            int[] yPrevList = new int[countBirdMove];
            for (int i = 0; i < countBirdMove; i++)
            {
                yPrevList[i] = lsBirdCanMove[i].GetY();
            }

            int yNewItem = 0;
            int posNew = 0;
            // Moves the top bird first because ReplacePosBird clears the old cell before marking
            // the new one. With birds at 5 and 6 under a top row of 7, the reverse order would
            // mark 6 and then clear it. Example: yNewItem = 4 + i, so 3 goes to 5, then 2 goes to
            // 4.
            for (int i = countBirdMove - 1; i >= 0; i--)
            {
                yNewItem = deadlinePositionMove + i - countBirdMove + 1;
                posNew = lsBirdCanMove[i].GetX() + yNewItem * BoardManager.NUMBER_HOUSE_BIRD_HOR;
                lsBirdCanMove[i].SetY(yNewItem);
                lsBirdCanMove[i].GetBirdGO().name = posNew + string.Empty;
                ReplacePosBird(lsBirdCanMove[i].GetX() + yPrevList[i] * BoardManager.NUMBER_HOUSE_BIRD_HOR, posNew);
            }

        }


        /// <summary>
        /// Get deadline bird move
        /// </summary>
        protected override void GetDeadlineBirdMove()
        {
            int countBirdMove = lsBirdCanMove.Count;
            deadlineBirdMove = new float[countBirdMove];
            GameObject go = null;
            String nameBoard = null;
            for (int i = 0; i < countBirdMove; i++)
            {
                // Row deadlinePositionMove - i is stored at index count - 1 - i, so the top bird
                // gets the deadline row. The target sits 0.2 above the house's y. A missing house
                // makes Find return null, and go.transform then throws.
                nameBoard = "hb" + ((deadlinePositionMove - i) * BoardManager.NUMBER_HOUSE_BIRD_HOR + xBirdTouch);
                go = GameObject.Find(nameBoard);
                deadlineBirdMove[countBirdMove - 1 - i] = go.transform.position.y + 0.2f;
            }

        }


        /// <summary>
        /// Move
        /// </summary>
        public override void Move()
        {
            speedMoveBird = 18f * Time.deltaTime;

            for (int i = 0; i < lsBirdCanMove.Count; i++)
            {
                float x = lsBirdCanMove[i].GetBirdGO().transform.position.x;

                Vector3 birdPos = lsBirdCanMove[i].GetBirdGO().transform.position;//Get Position Bird
                Vector3 deadlinePos = new Vector3(x, deadlineBirdMove[i], 0);//Get Position house top

                // Only y is targeted, and z is pulled to 0. When any bird lands exactly on its
                // target, the strategy leaves MoveBird.strateryMoveBirds.
                if (birdPos != deadlinePos)
                {
                    lsBirdCanMove[i].GetBirdGO().transform.position = Vector3.MoveTowards(birdPos, deadlinePos, speedMoveBird);
                }
                else
                {
                    MoveBird.strateryMoveBirds.Remove(this);
                }
            }
        }
        
    }
}
