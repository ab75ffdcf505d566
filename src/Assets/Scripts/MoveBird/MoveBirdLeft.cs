/*
 * Slides an unbroken run of birds left along the touched row. StrateryMoveBird.CheckMoveBird calls
 * the steps in order: collect, sort by decreasing X, cut at the first gap, look up house x
 * positions, then update columns, names and SingletonPosBird occupancy. Move then animates the
 * birds to those x values.
 */
using Assets.Scripts.ManagerBirdVsZombie;
using Assets.Scripts.PosBird;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.MoveBird
{
    /// <summary>
    /// Move bird left
    /// </summary>
    public class MoveBirdLeft : StrateryMoveBird
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xBirdTouch">Position x of bird is touching</param>
        /// <param name="yBirdTouch">Position y of bird is touching</param>
        public MoveBirdLeft(int xBirdTouch, int yBirdTouch)
        {
            this.xBirdTouch = xBirdTouch;
            this.yBirdTouch = yBirdTouch;
        }


        /// <summary>
        /// Add birds can move
        /// </summary>
        protected override void AddBirdCanMove()
        {
            // Keeps only birds in the touched row at or left of the touched column, including the
            // touched bird itself.
            lsBirdCanMove.Clear();
            for (int i = 0; i < spawnBirds.Count; i++)
            {
                if (spawnBirds[i].GetY() == yBirdTouch && spawnBirds[i].GetX() <= xBirdTouch)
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
            lsBirdCanMove.Sort(Bird.CompareDecreaseX);
        }


        /// <summary>
        /// Delete bird can't move
        /// </summary>
        protected override void DeleteBirdCantMove()
        {
            // With no gap the run ends at column 0. Otherwise the first bird not at xBirdTouch - i
            // blocks the run, which stops one column to its right. Example: touched at 4 with
            // birds at 4, 3, 1, index 2 holds 1 instead of 2, so deadlinePositionMove is 2 and
            // xDelete is 1.
            deadlinePositionMove = 0;
            int xDelete= 1000;
            for (int i = 0; i < lsBirdCanMove.Count; i++)
            {
                if (xBirdTouch - i != lsBirdCanMove[i].GetX())
                {
                    deadlinePositionMove= lsBirdCanMove[i].GetX()+1;
                    xDelete = lsBirdCanMove[i].GetX();
                    break;
                }

            }

            if (xDelete != 1000)
            {
                // Removes the blocker and anything left of it, which leaves 4 and 3; index 0
                // always stays.
                for (int i = lsBirdCanMove.Count - 1; i >= 1; i--)
                {
                    if (lsBirdCanMove[i].GetX() <= xDelete)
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
            int[] xPrevList = new int[countBirdMove];
            for (int i = 0; i < countBirdMove; i++)
            {
                xPrevList[i] = lsBirdCanMove[i].GetX();
            }

            int xNewItem = 0;
            int posNew = 0;
            // Moves the leftmost bird first because ReplacePosBird clears the old cell before
            // marking the new one, and the reverse order would clear a cell that was just claimed.
            // Example: xNewItem = 2 - i + 1, so 3 goes to 2, then 4 goes to 3.
            for (int i = countBirdMove - 1; i >= 0; i--)
            {
                xNewItem = deadlinePositionMove - i + countBirdMove - 1;
                posNew = xNewItem + lsBirdCanMove[i].GetY() * BoardManager.NUMBER_HOUSE_BIRD_HOR;
                lsBirdCanMove[i].SetX(xNewItem);
                lsBirdCanMove[i].GetBirdGO().name = posNew + string.Empty;
                ReplacePosBird(xPrevList[i] + lsBirdCanMove[i].GetY() * BoardManager.NUMBER_HOUSE_BIRD_HOR, posNew);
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
            string nameHouse = null;
            for (int i = 0; i < countBirdMove; i++)
            {
                // Multiplication binds first, which gives column deadlinePositionMove + i in row
                // yBirdTouch. Index count - 1 - i puts the leftmost bird on the deadline column. A
                // missing house makes Find return null, and go.transform then throws.
                nameHouse = "hb" + (deadlinePositionMove + i + yBirdTouch 
                    * BoardManager.NUMBER_HOUSE_BIRD_HOR);

                go = GameObject.Find(nameHouse);
                deadlineBirdMove[countBirdMove - 1 - i] = go.transform.position.x ;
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
                float y = lsBirdCanMove[i].GetBirdGO().transform.position.y;

                Vector3 birdPos = lsBirdCanMove[i].GetBirdGO().transform.position;//Get Position Bird
                Vector3 deadlinePos = new Vector3(deadlineBirdMove[i], y, 0);//Get Position house left

                // Only x is targeted, and z is pulled to 0. When any bird lands exactly on its
                // target, the strategy leaves MoveBird.strateryMoveBirds.
                if (birdPos != deadlinePos)
                {
                    lsBirdCanMove[i].GetBirdGO().transform.position = Vector3.MoveTowards(birdPos, 
                        deadlinePos, speedMoveBird);
                }
                else
                {
                    MoveBird.strateryMoveBirds.Remove(this);
                }
            }
        }
        
    }
}
