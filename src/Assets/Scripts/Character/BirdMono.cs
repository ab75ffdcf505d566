/*
 * Handles trigger contacts on a bird. An object named "CantAttack" plays the bird's CantAttack
 * animation. A Zombie-prefixed object that matches a zombie record clears that zombie's
 * minusTimeLive flag and removes this bird from the manager.
 */
using Assets.Scripts.ManagerBirdVsZombie;
using UnityEngine;
using Assets.Scripts.Level;

namespace Assets.Scripts.Character
{
    public class BirdMono : MonoBehaviour
    {

        SingletonManagerBird singletonManagerBird;

        void Start () {
            singletonManagerBird = SingletonManagerBird.GetInstance();
        }

        private void OnTriggerEnter2D(Collider2D collider)
        {
            // Matches on the object's name, not its tag.
            string tagCollider = collider.gameObject.name;

            if (tagCollider == "CantAttack") {
                // Set hoat anh cua Bird khi chet
                this.gameObject.GetComponent<Animator>().Play("CantAttack");
            }
            else if (tagCollider.StartsWith("Zombie"))
            {
                // Xoa Zombie
                Delete(collider.gameObject);
            }
        }

        void Delete(GameObject collOb) {
            var zombiesScript = ZombieManager.GetZombies();
            Zombie zombie = null;

            // If no record holds this object, nothing changes and the bird stays.
            for (int i = 0; i < zombiesScript.Count; i++)
            {
                zombie = zombiesScript[i];
                if (collOb == zombie.goZombie)
                {
                    zombie.minusTimeLive = false;
                    singletonManagerBird.DeleteBird(gameObject);
                    break;
                }
            }
        }
    }
}
