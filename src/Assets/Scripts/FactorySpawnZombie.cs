/*
 * MonoBehaviour that clones zombie prefabs from the Inspector-assigned zombies array;
 * ZombieManager fetches it from its spawnZombie object and calls it once for each zombie it
 * places.
 */
using UnityEngine;


namespace Assets.Scripts.ManagerBirdVsZombie
{
    class FactorySpawnZombie : MonoBehaviour
    {
        public GameObject[] zombies;

        public FactorySpawnZombie() { }

        /// <summary>
        /// The six listed TypeZombie values map to zombies[0] through zombies[5] in the order of
        /// the cases, so the array needs six entries; any other TypeZombie value returns null.
        /// </summary>
        public GameObject SpawnZombie(TypeZombie typeZombie)
        {
            GameObject newZombie;
            switch (typeZombie)
            {
                case TypeZombie.ZombieHeadGreen:
                    newZombie = Instantiate(zombies[0]);
                    break;
                case TypeZombie.ZombieHeadBrown:
                    newZombie = Instantiate(zombies[1]);
                    break;
                case TypeZombie.ZombieBaldGreen:
                    newZombie = Instantiate(zombies[2]);
                    break;
                case TypeZombie.ZombieBaldPurple:
                    newZombie = Instantiate(zombies[3]);
                    break;
                case TypeZombie.ZombieBaldBlue:
                    newZombie = Instantiate(zombies[4]);
                    break;
                case TypeZombie.ZombieSwing:
                    newZombie = Instantiate(zombies[5]);
                    break;
                default:
                    newZombie = null;
                    break;
            }
            return newZombie;
        }
    }
}
