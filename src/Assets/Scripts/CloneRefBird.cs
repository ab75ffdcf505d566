/*
 * Captures the group of connected birds that contains the cell last touched
 * (MoveBirdRight.xBirdTouchNew/yBirdTouchNew) and tracks it until every member is gone. It keeps
 * two parallel lists: new Bird copies holding each member's GameObject and current coordinates,
 * and the original Bird objects. Members are removed either all at once through DeleteBirdAttack
 * or one by one through DeleteBird. Both paths unregister this object from SingletonManagerBird
 * when the group is empty.
 */
using Assets.Scripts.PosBird;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.MoveBird;


namespace Assets.Scripts.ManagerBirdVsZombie
{
    public class CloneRefBird
    {
        private List<Bird> lsBirdAttack;
        private List<Bird> lsBirdBeAttacked;
        private SingletonPosBird singletonPosBird;
        private SingletonManagerBird singletonManagerBird;
        /// <summary>
        /// Lock object for GetBirdAttack and DeleteBird, the two members that read or change the
        /// lists under a lock.
        /// </summary>
        private object syncObj = new object();
        
        public CloneRefBird()
        {
            lsBirdAttack = new List<Bird>();
            lsBirdBeAttacked = new List<Bird>();
            singletonPosBird = SingletonPosBird.GetInstance();
            singletonManagerBird = SingletonManagerBird.GetInstance();
        }

        /// <summary>
        /// Replaces the current contents with the group holding the touched cell, and only when
        /// that group has at least three birds; otherwise both lists stay empty.
        /// </summary>
        public void SetListBirdInGroupAttack(List<List<Bird>> listOfListBird)
        {
            lsBirdAttack.Clear();
            lsBirdBeAttacked.Clear();
            List<Bird> lsBird = null;

            int posRootAttackNew = (MoveBirdRight.xBirdTouchNew) + (MoveBirdRight.yBirdTouchNew) * BoardManager.NUMBER_HOUSE_BIRD_HOR;
            // 1000 marks "not found" and fails the bounds check below as long as there are fewer
            // than 1000 groups. The break leaves only the inner loop, so if the cell were in
            // several groups, the last one would win.
            int posRootAttack = 1000;
            for (int i = 0; i < listOfListBird.Count; i++)
            {
                lsBird = listOfListBird[i];
                for (int j = 0; j < lsBird.Count; j++)
                {
                    int posBird = (lsBird[j].GetX()) + (lsBird[j].GetY()) * BoardManager.NUMBER_HOUSE_BIRD_HOR;
                    if (posRootAttackNew == posBird)
                    {
                        posRootAttack = i;
                        break;
                    }
                }
            }

            if (posRootAttack < listOfListBird.Count)
            {
                List<Bird> birdAttacks = listOfListBird[posRootAttack];
                if (birdAttacks.Count >= 3)
                {
                    Bird bird;
                    for (int i = 0; i < birdAttacks.Count; i++)
                    {
                        bird = birdAttacks[i];
                        // Each copy keeps the coordinates the bird has now, and the original goes
                        // into lsBirdBeAttacked at the same index; DeleteBird relies on that index
                        // match.
                        lsBirdAttack.Add(new Bird(bird.GetBirdGO(), bird.GetX(), bird.GetY()));
                        lsBirdBeAttacked.Add(bird);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, or null when it is empty.
        /// </summary>
        public List<Bird> GetBirdAttack()
        {
            lock (syncObj)
            {
                if (lsBirdAttack.Count > 0)
                {
                    return lsBirdAttack;
                }
                return null;
            }
        }

        public List<Bird> GetBirdBeAttacked()
        {
            return lsBirdBeAttacked;
        }

        /// <summary>
        /// Clears each member's cell in SingletonPosBird, using the coordinates saved in the
        /// copies.
        /// </summary>
        public void DeletePositionBird()
        {
            Bird bird = null;
            for (int i = 0; i < lsBirdAttack.Count; i++)
            {
                bird = lsBirdAttack[i];
                singletonPosBird.DeleteBird(bird.GetX() + bird.GetY() * BoardManager.NUMBER_HOUSE_BIRD_HOR);
            }
        }

        public void DeleteBirdAttack()
        {
            Bird bird = null;
            for (int i = 0; i < lsBirdBeAttacked.Count; i++)
            {
                bird = lsBirdBeAttacked[i];
                Object.Destroy(bird.GetBirdGO());
                singletonManagerBird.RemoveBird(bird);
            }
            lsBirdBeAttacked.Clear();
            lsBirdAttack.Clear();
            singletonManagerBird.RemoveCloneRefBird(this);
        }

        /// <summary>
        /// posBirdAttack must be bird's index in lsBirdBeAttacked, so that the matching copy is
        /// removed from lsBirdAttack. When the last member goes, the group is unregistered and
        /// BoardManager.isAttacking is reset.
        /// </summary>
        public void DeleteBird(Bird bird, int posBirdAttack)
        {
            lock (syncObj)
            {
                lsBirdAttack.RemoveAt(posBirdAttack);
                Object.Destroy(bird.GetBirdGO());
                lsBirdBeAttacked.Remove(bird);
                singletonPosBird.DeleteBird(bird.GetX() + bird.GetY() * BoardManager.NUMBER_HOUSE_BIRD_HOR);
                if (lsBirdBeAttacked.Count == 0)
                {
                    singletonManagerBird.RemoveCloneRefBird(this);
                    BoardManager.isAttacking = false;
                }
            }
        }
    }
}
