/*
 * Runs the zombie side of a level in FixedUpdate. When the shared list lsSpawnZombie is empty, it
 * either ends the level after the last wave or spawns the next wave from ManagerLevel's data;
 * otherwise it walks every zombie toward the fence. On the same step it moves coins from
 * FactoryCoin toward a fixed point and turns those that arrive into score. Spawning creates one
 * Zombie per counted entry of the wave and shuffles them. It then gives each zombie a row and a
 * non-overlapping x before creating its GameObject.
 */
using Assets.Scripts.Level;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Sound;
using Assets.Scripts.PosBird;
using Assets.Scripts.Title;
using Assets.Scripts.ManagerBirdVsZombie;

namespace Assets.Scripts.ManagerBirdVsZombie
{
    public class ZombieManager : MonoBehaviour
    {
        public GameObject spawnZombie;
        public GameObject fence;
        public GameObject nextLevel;
        public Text wave;
        /// <summary>
        /// Static, and recreated in Awake; other code reaches it through GetZombies, and the next
        /// wave starts only once this list is empty.
        /// </summary>
        public static List<Zombie> lsSpawnZombie;
        /// <summary>
        /// Index of the next wave to spawn; it is incremented after every empty-list check,
        /// including the one that ends the level.
        /// </summary>
        private int wavePresent = 0;
        private FactoryCoin factoryCoin;
        private readonly float SPEED_MOVE_COIN = 0.25f;
        private readonly Vector3 TARGET_POSITION_COIN = new Vector3(-6.4f, 3.5f, 0f);
        private SingletonSound singletonSound;
        private FactorySpawnZombie factorySpawnZombie;
        private ManagerLevel managerLevel;
        private List<Wave> waves;
        private List<GameObject> coins;
        /// <summary>
        /// Once this is set, FixedUpdate does nothing more, so coin movement stops as well.
        /// </summary>
        private bool changeLevel = false;
        private float speedZombieAttack;
        public static readonly float Row0_Y = -3.47f;
        public static readonly float DISTANCE_ZOMBIE_HOR = 1.1f;

        private void Awake()
        {
            factorySpawnZombie = spawnZombie.GetComponent<FactorySpawnZombie>();
            lsSpawnZombie = new List<Zombie>();
            managerLevel = ManagerLevel.GetInstance();
            factoryCoin = FactoryCoin.GetInstance();
            singletonSound = SingletonSound.GetInstance();
            // Read once in Awake and used for every wave of the level.
            speedZombieAttack = managerLevel.GetSpeed();
        }

        private void FixedUpdate()
        {
            if (!changeLevel)
            {
                if (NumberZombieInWave() == 0)
                {
                    // The waves are reloaded for the selected level before the comparison. With 3
                    // waves, wavePresent 0, 1 and 2 spawn waves shown as "Wave 1/3", "Wave 2/3"
                    // and "Wave 3/3", and the check at 3 ends the level.
                    SetWaveInLevel();
                    if (wavePresent == waves.Count)
                    {
                        changeLevel = true;
                        nextLevel.GetComponent<NextLevel>().EndGame();
                    }
                    else
                    {
                        BoardManager.changeSpeed = true;
                        wave.text = "Wave " + (wavePresent + 1) + "/" + waves.Count;
                        SpawnZombie();
                    }
                    wavePresent++;
                }
                else
                {
                    Attack();
                }

                coins = factoryCoin.GetCoins();
                Vector3 coinGOpos;
                GameObject coin;
                for (int i = 0; i < coins.Count; i++)
                {
                    coin = coins[i];
                    coinGOpos = coin.transform.position;
                    // MoveTowards moves a coin at most 0.25 units per fixed step and lands exactly
                    // on the target once it is within that distance, so the else branch is
                    // reached.
                    if (coinGOpos != TARGET_POSITION_COIN)
                    {
                        coin.transform.position = Vector3.MoveTowards(coinGOpos, TARGET_POSITION_COIN, SPEED_MOVE_COIN);
                    }
                    else
                    {
                        singletonSound.SoundCoin();
                        Score.AddScore();
                        coins.Remove(coin);
                        Destroy(coin);
                    }
                }
            }
        }

        public int NumberZombieInWave()
        {
            return lsSpawnZombie.Count;
        }

        public void SetWaveInLevel()
        {
            waves = managerLevel.GetWaves(managerLevel.GetLevelSelect());
        }

        public void SpawnZombie()
        {
            SetWaveInLevel();
            Wave wavePresent = waves[this.wavePresent];
            List<ZombieNumber> zombies = wavePresent.zombies;
            ZombieNumber zombie;

            // Draws one random row per zombie. Each zombie then takes the smallest row left, and
            // one copy of that row is removed, so rows are handed out in ascending order: draws
            // [2, 0, 2] give rows 0, 2, 2 to the shuffled zombies.
            List<int> posYZombieCanSpawn = RandomPositionYZombie(zombies);
            for (int i = 0; i < zombies.Count; i++)
            {
                zombie = zombies[i];
                TypeZombie type = zombie.typeZombie;
                for (int j = 0; j < zombie.numbZombie; j++)
                {
                    Zombie z = new Zombie(type);
                    lsSpawnZombie.Add(z);
                }
            }

            // ShuffleList empties the list it is given and returns a new one, which is why the
            // field is reassigned.
            lsSpawnZombie = ShuffleList(lsSpawnZombie);
            Zombie zb;
            int posYRandom;
            float posX;
            for (int i = 0; i < lsSpawnZombie.Count; i++)
            {
                zb = lsSpawnZombie[i];
                posYRandom = GetRandomPositionYMin(posYZombieCanSpawn);
                posX = RandomXZombieOb(wavePresent.xMin, wavePresent.xMax, posYRandom);

                posYZombieCanSpawn.Remove(posYRandom);

                zb.y = posYRandom;
                zb.x = posX;

                GameObject goZombie = factorySpawnZombie.SpawnZombie(zb.typeZombie);
                // World y grows by DISTANCE_ZOMBIE_HOR per row: row 2 is placed at -3.47 + 1.1 * 2
                // = -1.27.
                goZombie.transform.position = new Vector3(posX, Row0_Y + DISTANCE_ZOMBIE_HOR * posYRandom, 0f);
                zb.goZombie = goZombie;
            }
        }

        /// <summary>
        /// Draws x until no placed zombie in row y lies within 0.8 of it; zombies not placed yet
        /// still have y = -1 and never match. With int bounds, Random.Range returns an integer from
        /// xMin to xMax - 1, so zombies in one row sit on distinct integer x values, and the loop
        /// returns only while a free value is left.
        /// </summary>
        private float RandomXZombieOb(int xMin, int xMax, int y)
        {
            while (true)
            {
                float x;
                bool isRandomOK = true;
                x = UnityEngine.Random.Range(xMin, xMax);
                Zombie z;
                for (int i = 0; i < lsSpawnZombie.Count; i++)
                {
                    z = lsSpawnZombie[i];
                    if (z.y == y && Math.Abs(z.x - x) < 0.8f)
                    {
                        isRandomOK = false;
                        break;
                    }
                }
                if (isRandomOK)
                {
                    return x;
                }
            }
        }

        /// <summary>
        /// Moves items one at a time, from a random index, into a new list until the input is
        /// empty, which gives a random order.
        /// </summary>
        private List<Zombie> ShuffleList(List<Zombie> inputList)
        {
            List<Zombie> randomList = new List<Zombie>();

            System.Random r = new System.Random();
            int randomIndex = 0;
            while (inputList.Count > 0)
            {
                randomIndex = r.Next(0, inputList.Count);
                randomList.Add(inputList[randomIndex]);
                inputList.RemoveAt(randomIndex);
            }
            return randomList;
        }

        private List<int> RandomPositionYZombie(List<ZombieNumber> zombies)
        {
            int numbZombie = 0;
            for (int i = 0; i < zombies.Count; i++)
            {
                numbZombie += zombies[i].numbZombie;
            }

            List<int> posYZombies = new List<int>();
            for (int i = 0; i < numbZombie; i++)
            {
                // Random.Range with int arguments excludes the upper bound, so rows run from 0 to
                // NUMBER_HOUSE_BIRD_VER - 1.
                posYZombies.Add(UnityEngine.Random.Range(0, BoardManager.NUMBER_HOUSE_BIRD_VER));
            }
            return posYZombies;
        }

        /// <summary>
        /// Returns the smallest value. The list must not be empty; it holds one entry for each
        /// zombie still to place.
        /// </summary>
        private int GetRandomPositionYMin(List<int> pos)
        {
            int minPos = pos[0];
            for (int i = 1; i < pos.Count; i++)
            {
                if (minPos > pos[i])
                {
                    minPos = pos[i];
                }
            }
            return minPos;
        }

        /// <summary>
        /// Moves each zombie whose canGo is set straight toward the fence's x at its own height.
        /// The step is speedZombieAttack times Time.deltaTime, which inside FixedUpdate is the
        /// fixed step length.
        /// </summary>
        public void Attack()
        {
            Vector3 vTargetZombie, vTargetFence;
            float speed = speedZombieAttack * Time.deltaTime;
            for (int i = 0; i < lsSpawnZombie.Count; i++)
            {
                vTargetZombie = lsSpawnZombie[i].goZombie.transform.position;
                vTargetFence = new Vector3(fence.transform.position.x, vTargetZombie.y, 0f);
                if (vTargetZombie != vTargetFence && lsSpawnZombie[i].canGo)
                {
                    lsSpawnZombie[i].goZombie.transform.position = Vector3.MoveTowards(vTargetZombie, vTargetFence, speed);
                }
            }
        }

        public static List<Zombie> GetZombies()
        {
            return lsSpawnZombie;
        }

        /// <summary>
        /// Empties the coin list without destroying the coin objects, then destroys every zombie
        /// GameObject and clears the zombie list.
        /// </summary>
        public static void ResetLevel()
        {
            Zombie zb = null;
            FactoryCoin.GetInstance().ResetLevel();
            for (int i = 0; i < lsSpawnZombie.Count; i++)
            {
                zb = lsSpawnZombie[i];
                Destroy(zb.goZombie);
            }
            lsSpawnZombie.Clear();
        }
    }
}
