/*
 * Slides an unbroken run of birds right along the touched row, or flies the attacking birds off
 * the right side when the touched bird has no room to move. CheckMoveBird calls collect, sort by
 * increasing X, cut at the first gap, target lookup and grid update, in that order.
 * GetDeadlineBirdMove picks the mode by setting canGoToAttack, and Move then runs either the slide
 * or the flight.
 */
using Assets.Scripts.AI;
using Assets.Scripts.ManagerBirdVsZombie;
using Assets.Scripts.PosBird;
using Assets.Scripts.Sound;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Assets.Scripts.MoveBird
{
    /// <summary>
    /// MoveBird right
    /// </summary>
    public class MoveBirdRight : StrateryMoveBird
    {
        /// <summary>
        /// Variable to check animator of bird attack is finish or not
        /// In case, you must wait animator bird attack finish, then will
        /// move bird
        /// </summary>
        private bool canGoToAttack;

        /// <summary>
        /// Clone DataBird to attack group bird attack
        /// </summary>
        private CloneRefBird cloneRefBird;


        /// <summary>
        /// Save bird group
        /// </summary>
        private List<List<Bird>> listOfListBird;

        /// <summary>
        /// X position of bird left
        /// </summary>
        public static int xBirdTouchNew;

        /// <summary>
        /// Y position of bird left
        /// </summary>
        public static int yBirdTouchNew;

        /// <summary>
        /// Singleton sound
        /// </summary>
        private SingletonSound singletonSound;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xBirdTouch">Position x of bird is touching</param>
        /// <param name="yBirdTouch">Position y of bird is touching</param>
        public MoveBirdRight(int xBirdTouch, int yBirdTouch)
        {
            singletonSound = SingletonSound.GetInstance();
            this.xBirdTouch = xBirdTouch;
            this.yBirdTouch = yBirdTouch;
        }


        /// <summary>
        /// Add birds can move
        /// </summary>
        protected override void AddBirdCanMove()
        {
            // Keeps only birds in the touched row at or right of the touched column, including the
            // touched bird itself.
            lsBirdCanMove.Clear();
            for (int i = 0; i < spawnBirds.Count; i++)
            {
                if (spawnBirds[i].GetY() == yBirdTouch && spawnBirds[i].GetX() >= xBirdTouch)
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
            lsBirdCanMove.Sort(Bird.CompareIncreaseX);
        }


        /// <summary>
        /// Delete bird can't move
        /// </summary>
        protected override void DeleteBirdCantMove()
        {
            // With no gap the run ends at the last column. Otherwise the first bird not at
            // xBirdTouch + i blocks the run, which stops one column to its left. Example: touched
            // at 1 with birds at 1, 2, 4, index 2 holds 4 instead of 3, so deadlinePositionMove is
            // 3 and xDelete is 4.
            deadlinePositionMove = BoardManager.NUMBER_HOUSE_BIRD_HOR - 1;
            int xDelete= 1000;
            for (int i = 0; i < lsBirdCanMove.Count; i++)
            {
                if (xBirdTouch + i != lsBirdCanMove[i].GetX())
                {
                    deadlinePositionMove= lsBirdCanMove[i].GetX() - 1;
                    xDelete = lsBirdCanMove[i].GetX();
                    break;
                }

            }


            if (xDelete != 1000)
            {
                // Removes the blocker and anything beyond it, which leaves 1 and 2 in the example.
                for (int i = lsBirdCanMove.Count - 1; i >= 1; i--)
                {
                    if (lsBirdCanMove[i].GetX() >= xDelete)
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
            // Moves the rightmost bird first because ReplacePosBird clears the old cell before
            // marking the new one, and the reverse order would clear a cell that was just claimed.
            // Example: xNewItem = 2 + i, so 2 goes to 3, then 1 goes to 2.
            for (int i = countBirdMove - 1; i >= 0; i--)
            {
                xNewItem = deadlinePositionMove + i - countBirdMove + 1;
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
            String houseName = null;
            for (int i = 0; i < countBirdMove; i++)
            {
                // Multiplication binds first, so columns run left from deadlinePositionMove in row
                // yBirdTouch. Index count - 1 - i puts the rightmost bird on the deadline column.
                // A missing house makes go.transform throw.
                houseName = "hb" + (deadlinePositionMove - i + yBirdTouch 
                    * BoardManager.NUMBER_HOUSE_BIRD_HOR);

                go = GameObject.Find(houseName);
                deadlineBirdMove[countBirdMove - 1 - i] = go.transform.position.x;
            }

            // This is the touched bird's column after the slide: 3 - 2 + 1 = 2 in the example.
            // These statics are shared and are overwritten by every MoveBirdRight check.
            xBirdTouchNew= deadlinePositionMove - countBirdMove+1;
            yBirdTouchNew= yBirdTouch;


            // Equal columns mean the run already ends against the last column or a blocker.
            // Instead of sliding, the groups from delegateBFS.GetComposite() go into a new
            // CloneRefBird registered with singletonManagerBird, and Move takes the attack branch.
            if (xBirdTouchNew == xBirdTouch)
            {
                cloneRefBird= new CloneRefBird();
                listOfListBird = delegateBFS.GetComposite();
                cloneRefBird.SetListBirdInGroupAttack(listOfListBird);
                singletonManagerBird.AddCloneRefBird(cloneRefBird);

                canGoToAttack = true;
                singletonSound.SoundFly();
            }

        }


        /// <summary>
        /// Move
        /// </summary>
        public override void Move()
        {
            if (canGoToAttack)
            {
                // A null list means there is nothing to fly, so the strategy removes itself at
                // once.
                List<Bird> lsBirdAttack = cloneRefBird.GetBirdAttack();
                if (lsBirdAttack != null)
                {

                    // isAttacking stays true until a bird reaches the side. The flight runs at 10
                    // units per second, and effectAttack.TurnOff is applied to the attacking birds
                    // on every Move call during it.
                    BoardManager.isAttacking = true;
                    speedMoveBird = 10f * Time.deltaTime;

                    effectAttack.TurnOff(lsBirdAttack);
                    for (int i = 0; i < lsBirdAttack.Count; i++)
                    {


                        Vector3 startPos = lsBirdAttack[i].GetBirdGO().transform.position;//Get Position Bird
                        // Each bird keeps its height and heads for x = 13, with z pulled to 0.
                        Vector3 finishPos = new Vector3(13 /*Right side*/, startPos.y, 0);

                        if (startPos != finishPos)
                        {
                            lsBirdAttack[i].GetBirdGO().transform.position = 
                                Vector3.MoveTowards(startPos,finishPos,speedMoveBird);
                        }
                        else
                        {

                            // The first bird to reach x = 13 ends the attack. Both flags clear,
                            // cloneRefBird deletes the birds' positions and then the birds, and
                            // this strategy leaves MoveBird.strateryMoveBirds.
                            BoardManager.isAttacking = false;
                            canGoToAttack = false;
                            cloneRefBird.DeletePositionBird();
                            cloneRefBird.DeleteBirdAttack();
                            MoveBird.strateryMoveBirds.Remove(this);
                            
                        }
                    }
                }
                else
                {
                    MoveBird.strateryMoveBirds.Remove(this);
                }

            }
            else
            {
                // This is the slide branch, the same as in MoveBirdLeft but heading toward the
                // deadlineBirdMove x values on the right.
                speedMoveBird = 18f * Time.deltaTime;

                for (int i = 0; i < lsBirdCanMove.Count; i++)
                {
                    Vector3 startPos = lsBirdCanMove[i].GetBirdGO().transform.position;//Get Position Bird
                    Vector3 finishPos = new Vector3(deadlineBirdMove[i], lsBirdCanMove[i].GetBirdGO().transform.position.y,0);//Get Position house right

                    if (startPos != finishPos)
                    {
                        lsBirdCanMove[i].GetBirdGO().transform.position = Vector3.MoveTowards(startPos,
                            finishPos, speedMoveBird);
                    }
                    else
                    {
                        MoveBird.strateryMoveBirds.Remove(this);
                    }
                }
            }
        }
        
    }
}
