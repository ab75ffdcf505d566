/*
 * Lazily created single list of coin GameObjects, which ZombieManager reads every fixed step to
 * move coins and remove them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.ManagerBirdVsZombie
{
    public class FactoryCoin
    {
        private List<GameObject> coins;
        private static FactoryCoin factoryCoin;

        private FactoryCoin()
        {
            coins = new List<GameObject>();
        }

        public static FactoryCoin GetInstance()
        {
            if (factoryCoin == null)
            {
                factoryCoin = new FactoryCoin();
            }
            return factoryCoin;
        }

        public List<GameObject> GetCoins()
        {
            return coins;
        }

        public void AddCoin(GameObject coin)
        {
            coins.Add(coin);
        }

        /// <summary>
        /// Only empties the list; the coin GameObjects themselves are not destroyed here.
        /// </summary>
        public void ResetLevel()
        {
            coins.Clear();
        }
    }
}
