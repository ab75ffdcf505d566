using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.PosBird
{
    /// <summary>
    /// Singleton posBird
    /// </summary>
    class SingletonPosBird
    {
        /// <summary>
        /// Save singleton
        /// </summary>
        private static SingletonPosBird singletonPosBird;

        /// <summary>
        /// Mark pos bird
        /// </summary>
        private bool[] markPosBird;

        /// <summary>
        /// Sync
        /// </summary>
        private object syncObj;



        /// <summary>
        /// Constructor
        /// </summary>
        private SingletonPosBird()
        {
            // One flag per cell, indexed x + y * NUMBER_HOUSE_BIRD_HOR. True means the cell holds
            // a bird.
            markPosBird = new bool[BoardManager.NUMBER_HOUSE_BIRD_VER * BoardManager.NUMBER_HOUSE_BIRD_HOR];
            syncObj = new object();
            
        }


        /// <summary>
        /// Get instance singleton
        /// </summary>
        /// <returns>Instance singleton</returns>
        public static SingletonPosBird GetInstance()
        {
            // Created on first use. This check is not covered by syncObj.
            if (singletonPosBird == null)
            {
                singletonPosBird = new SingletonPosBird();
            }

            return singletonPosBird;
        }


        /// <summary>
        /// Random pos
        /// </summary>
        /// <returns>Pos of bird</returns>
        public int RandomPosBird()
        {

            lock (syncObj)
            {
                // GetPosHaventBird takes no lock of its own and is called only here, under
                // syncObj.
                List<int> lsPos = GetPosHaventBird();
                // -1 is returned when every cell is taken.
                int posBird = -1;
                if (lsPos.Count > 0)
                {
                    int indexPosBird = UnityEngine.Random.Range(0, lsPos.Count);
                    posBird = lsPos[indexPosBird];
                    markPosBird[posBird] = true;
                }
                


                return posBird;
               
            }
           
        }


        /// <summary>
        /// Get pos havent bird
        /// </summary>
        /// <returns>List pos havent bird</returns>
        private List<int> GetPosHaventBird()
        {
            List<int> lsPos = new List<int>();
            lsPos.Clear();
            for (int i = 0; i < markPosBird.Length; i++)
            {
                if (markPosBird[i] == false)
                {
                    lsPos.Add(i);
                }
            }
            return lsPos;
        }


        /// <summary>
        /// Replace pos bird
        /// </summary>
        /// <param name="posOld">Pos bird old</param>
        /// <param name="posNew">Pos bird new</param>
        public void ReplacePosBird(int posOld, int posNew)
        {
            lock (syncObj)
            {
                // The old cell is cleared before the new one is set, so posOld == posNew leaves
                // the cell marked. An index outside the board throws.
                markPosBird[posOld] = false;
                markPosBird[posNew] = true;
            }
        }


        /// <summary>
        /// Delete bird
        /// Some bird attack zombie is die
        /// Need update markPosBird
        /// </summary>
        public void DeleteBird(int posDelete)
        {
            lock (syncObj)
            {
                // Frees the cell of a bird that has been removed, so RandomPosBird can pick it
                // again.
                markPosBird[posDelete] = false;
            }
        }


        /// <summary>
        /// Reset pos bird
        /// </summary>
        public void ResetPosBird()
        {
            lock (syncObj)
            {
                for (int i = 0; i < markPosBird.Length; i++)
                {
                    markPosBird[i] = false;
                }
            }
        }
        
        

    }
}
