/*
 * Lazily created registry of the birds on the board and of the active attack groups
 * (CloneRefBird). Birds are added once per grid cell, and groups are added and removed as attacks
 * start and end. The two lists are combined to find the birds outside any attack, or to delete a
 * bird that belongs to one.
 */
using Assets.Scripts.PosBird;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.ManagerBirdVsZombie
{
    public class SingletonManagerBird
    {
        private List<Bird> lsSpawnBird;
        private static SingletonManagerBird singletonManagerBird;
        private List<CloneRefBird> lsCloneRefBirds;

        private SingletonManagerBird()
        {
            lsSpawnBird = new List<Bird>();
            lsCloneRefBirds = new List<CloneRefBird>();
        }

        public static SingletonManagerBird GetInstance()
        {
            if (singletonManagerBird == null)
            {
                singletonManagerBird = new SingletonManagerBird();
            }
            return singletonManagerBird;
        }

        /// <summary>
        /// Rejects a bird whose coordinates match one already registered: its GameObject is
        /// destroyed and the list is left unchanged.
        /// </summary>
        public void AddBird(Bird bird)
        {
            bool isDuplicate = false;
            for (int i = 0; i < lsSpawnBird.Count; i++)
            {
                if (lsSpawnBird[i].GetX() == bird.GetX() && lsSpawnBird[i].GetY() == bird.GetY())
                {
                    Debug.Log("Duplicate");
                    Object.Destroy(bird.GetBirdGO());
                    isDuplicate = true;
                    break;
                }
            }
            if (!isDuplicate)
            {
                lsSpawnBird.Add(bird);
            }
        }

        public void RemoveBird(Bird bird)
        {
            lsSpawnBird.Remove(bird);
        }


        public void AddCloneRefBird(CloneRefBird cloneRefBird)
        {
            lsCloneRefBirds.Add(cloneRefBird);
        }

        public void RemoveCloneRefBird(CloneRefBird cloneRefBird)
        {
            lsCloneRefBirds.Remove(cloneRefBird);
        }

        public List<Bird> GetBirdSpawn()
        {
            return lsSpawnBird;
        }

        /// <summary>
        /// Returns a new list of every registered bird except those held in some group's
        /// lsBirdBeAttacked; the registry itself is not changed.
        /// </summary>
        public List<Bird> GetBirdCantAttack()
        {
            List<Bird> lsBirdCanAttack = new List<Bird>();
            for (int i = 0; i < lsSpawnBird.Count; i++)
            {
                lsBirdCanAttack.Add(lsSpawnBird[i]);
            }

            List<Bird> lsBirdAttacked;
            for (int i = 0; i < lsCloneRefBirds.Count; i++)
            {
                lsBirdAttacked = lsCloneRefBirds[i].GetBirdBeAttacked();
                for (int j = 0; j < lsBirdAttacked.Count; j++)
                {
                    lsBirdCanAttack.Remove(lsBirdAttacked[j]);
                }
            }
            return lsBirdCanAttack;
        }

        /// <summary>
        /// Finds the first group member whose GameObject is birdGO, removes it from the registry,
        /// and lets its group delete it, passing its index j in that group's list. Does nothing if
        /// no group holds that GameObject.
        /// </summary>
        public void DeleteBird(GameObject birdGO)
        {
            Bird bird = null;
            CloneRefBird cloneRefBird = null;
            for (int i = 0; i < lsCloneRefBirds.Count; i++)
            {
                cloneRefBird = lsCloneRefBirds[i];
                List<Bird> lsBird = cloneRefBird.GetBirdBeAttacked();
                for (int j = 0; j < lsBird.Count; j++)
                {
                    bird = lsBird[j];
                    if (birdGO == bird.GetBirdGO())
                    {
                        lsSpawnBird.Remove(bird);
                        cloneRefBird.DeleteBird(bird, j);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Destroys every registered bird's GameObject and empties the registry; the list of attack
        /// groups is left as it is.
        /// </summary>
        public void ResetLevel()
        {
            for (int i = 0; i < lsSpawnBird.Count; i++)
            {
                Object.Destroy(lsSpawnBird[i].GetBirdGO());
            }
            lsSpawnBird.Clear();
        }
    }
}
