/*
 * MonoBehaviour that clones bird prefabs, assigned in the Inspector to the birds array, chosen by
 * an index number.
 */
using UnityEngine;

namespace Assets.Scripts.ManagerBirdVsZombie
{
    public class FactorySpawnBird : MonoBehaviour
    {
        public GameObject[] birds;

        public FactorySpawnBird() { }

        /// <summary>
        /// Indexes 0 to 6 instantiate birds[index], so the array needs at least index + 1 entries.
        /// Any other index, including negative ones, returns null, which the caller then receives.
        /// </summary>
        public GameObject SpawnBird(int index)
        {
            GameObject newBird;
            switch (index)
            {
                case 0:
                    newBird = Instantiate(birds[0]);
                    break;
                case 1:
                    newBird = Instantiate(birds[1]);
                    break;
                case 2:
                    newBird = Instantiate(birds[2]);
                    break;
                case 3:
                    newBird = Instantiate(birds[3]);
                    break;
                case 4:
                    newBird = Instantiate(birds[4]);
                    break;
                case 5:
                    newBird = Instantiate(birds[5]);
                    break;
                case 6:
                    newBird = Instantiate(birds[6]);
                    break;
                default:
                    newBird = null;
                    break;
            }
            return newBird;
        }
    }
}
