/*
 * Runs one zombie's collisions and death. Start finds the matching Zombie record, whose canGo flag
 * the handlers switch: touching another zombie halts it until that zombie leaves or is destroyed.
 * Touching the fence shows fire and starts a repeating drain on TimeLive, and touching armor
 * drains that armor's TimeLiveArmor until the armor is gone. Bird triggers lower hp, while
 * lightning or fire kills at once; both death paths show an explosion for one second, then destroy
 * the object and drop its record.
 */
using System.Collections;
using UnityEngine;
using Assets.Scripts.ManagerBirdVsZombie;
using Assets.Scripts.Title;
using Assets.Scripts.Level;
using Assets.Scripts.Sound;

namespace Assets.Scripts.Character
{
    public class ZombieMono : MonoBehaviour {

        /// <summary>
        /// Prefab: Explosing, Coin, Fire
        /// </summary>
        public GameObject explosionPrefab;
        public GameObject coinPrefab;
        public GameObject firePrefab;
        Animator animZombie;
        /// <summary>
        /// Kiem tra zombie dang dung hay di chuyen
        /// </summary>
        bool triggered;
        /// <summary>
        /// GameObject cua va cham 
        /// </summary>
        GameObject goColl;
        /// <summary>
        /// Fire
        /// </summary>
        GameObject fire;
        /// <summary>
        /// Coin
        /// </summary>
        private FactoryCoin factoryCoin;
        /// <summary>
        /// Zombie
        /// </summary>
        private Zombie zombieObject;
        private SingletonSound singletonSound;

        // Bonus de hien thi VD: 100 --> 101
        public static readonly int bonus = 1;

        void Start () {
            animZombie = GetComponent<Animator>();
            factoryCoin = FactoryCoin.GetInstance();
            singletonSound = SingletonSound.GetInstance();
            zombieObject = GetZombieObject();
        }
	
        void Update () {
		
            // goColl compares equal to null once the blocking zombie is destroyed, so this zombie
            // resumes without an exit event.
            if (triggered && goColl == null)
            {
                zombieObject.canGo = true;
            }
        }

        private void OnCollisionExit2D(Collision2D coll)
        {
            string tag = coll.gameObject.name;
            // Names shorter than six characters are compared whole, so they cannot match.
            string diff = tag.Length >= 6 ? tag.Substring(0, 6) : tag;
            if (diff == "Zombie")
            {
                triggered = false;
                zombieObject.canGo = true;
            }

            if (tag.Contains("Armor")) {
                Destroy(fire);
            }

            if (tag == "Fence")
            {
                // Stops by name, which works because the chain is started with the string form.
                StopCoroutine("MinusTime");
            }
        }

        private void OnCollisionEnter2D(Collision2D coll)
        {
            string tag = coll.gameObject.name;
            // Check Zombie, neu Zombie thi set dung lai
            try
            {
                // Substring throws on names shorter than six characters; the empty catch skips
                // those.
                string diff = tag.Substring(0, 6);
                // The first zombie met is remembered, and later ones are ignored until triggered
                // clears.
                if (diff == "Zombie" && !triggered)
                {
                    goColl = coll.gameObject;
                    triggered = true;
                    zombieObject.canGo = false;
                }
            }
            catch (System.Exception) { }


            if (tag == "Fence")
            {
                fire = SpawnFire();
                StartCoroutine("MinusTime");
            }
            else if (tag.Contains("Armor"))
            {
                fire = SpawnFire(coll.gameObject);
                // The armor object needs a child named "Line" that carries TimeLiveArmor, or this
                // throws.
                GameObject line = coll.gameObject.transform.FindChild("Line").gameObject;
                TimeLiveArmor timeLiveArmor = line.GetComponent<TimeLiveArmor>();
                StartCoroutine(MinusTimeArmor(coll.gameObject, timeLiveArmor));
            }
        }

        private void OnTriggerEnter2D(Collider2D collider)
        {
            string tag = collider.gameObject.name;
            int idBird;
            // Check neu va cham voi Bird thi tru hp
            if (int.TryParse(tag, out idBird)) {
                zombieObject.hp--;
                // Only the decrement that lands exactly on 0 starts the coin death; e.g. hp 2
                // needs two bird hits.
                if (zombieObject.hp == 0)
                {
                    singletonSound.SoundBirdCollider();
                    StartCoroutine(ExplosionHaveCoin());
                }
            }

            // LightingAttack
            if (tag.Contains("LightingAttack"))
            {
                StartCoroutine(Explosion());
            }

            // Fire
            if (tag.Contains("Fire"))
            {
                StartCoroutine(Explosion());
            }
        }

        /// <summary>
        /// Tru live cua bird
        /// </summary>
        /// <returns></returns>
        IEnumerator MinusTime() {
            TimeLive.MinusTime();
            yield return new WaitForSeconds(TimeLive.TIME_MINUS);
            // Restarts itself by name every TIME_MINUS seconds, so StopCoroutine("MinusTime") can
            // end the chain.
            StartCoroutine("MinusTime");
        }

        IEnumerator MinusTimeArmor(GameObject armor, TimeLiveArmor timeLiveArmor)
        {
            timeLiveArmor.MinusTime();
            // Ticks first, then checks deleteArmor: once it is set, the fire is removed, the armor
            // is hidden, the zombie moves on and the armor's counter is reset.
            if (timeLiveArmor.deleteArmor)
            {
                Destroy(fire);
                armor.SetActive(false);
                zombieObject.canGo = true;

                timeLiveArmor.ResetTimeLineArmor();
            }
            else
            {
                yield return new WaitForSeconds(TimeLiveArmor.TIME_MINUS);
                StartCoroutine(MinusTimeArmor(armor, timeLiveArmor));
            }
        }

        /// <summary>
        /// Coroutin chuyen trang thai DIE cua zombie
        /// </summary>
        /// <returns></returns>
        IEnumerator Explosion()
        {
            GameObject explosion = SpawnExplosion();
            animZombie.Play("Die");
            Destroy(fire);
            // The one-second wait lets the Die animation and the explosion play before removal.
            yield return new WaitForSeconds(1f);
            Destroy(explosion);
            Destroy(gameObject);
            // Removing the record after Destroy keeps the list matching the zombies still alive.
            ZombieManager.GetZombies().Remove(zombieObject);
        }

        /// <summary>
        /// Coroutin chuyen trang thai DIE cua zombie kem coin
        /// </summary>
        /// <returns></returns>
        IEnumerator ExplosionHaveCoin()
        {
            GameObject explosion = SpawnExplosion();
            GameObject coin = SpawnCoin();
            // The coin is handed to FactoryCoin and is not destroyed here, unlike the explosion.
            factoryCoin.AddCoin(coin);
            animZombie.Play("Die");
            Destroy(fire);
            yield return new WaitForSeconds(1f);
            Destroy(explosion);
            Destroy(gameObject);
            ZombieManager.GetZombies().Remove(zombieObject);
        }

        /// <summary>
        /// Spaw Coin ma zombie de lai
        /// </summary>
        /// <returns></returns>
        public GameObject SpawnCoin()
        {
            GameObject coin = Instantiate(coinPrefab);
            coin.transform.position = gameObject.transform.position;
            return coin;
        }

        /// <summary>
        /// Spaw Explosion
        /// </summary>
        /// <returns></returns>
        public GameObject SpawnExplosion()
        {
            GameObject explosion = Instantiate(explosionPrefab);
            explosion.transform.position = gameObject.transform.position;
            return explosion;
        }

        /// <summary>
        /// Spaw Fire
        /// </summary>
        /// <returns></returns>
        public GameObject SpawnFire() {
            GameObject fire = Instantiate(firePrefab);
            // Placed 0.2 left and 1.1 above the zombie; the armor variant places it 1.2 above the
            // armor instead.
            fire.transform.position = gameObject.transform.position + new Vector3(-0.2f, 1.1f, 0);
            return fire;
        }

        /// <summary>
        /// Spaw Fire
        /// </summary>
        /// <returns></returns>
        public GameObject SpawnFire(GameObject armorCollider)
        {
            GameObject fire = Instantiate(firePrefab);
            fire.transform.position = armorCollider.transform.position + new Vector3(0, 1.2f, 0);
            return fire;
        }

        /// <summary>
        /// Lay Zombie duoc lien ket voi Zombie GameObject
        /// </summary>
        /// <returns></returns>
        private Zombie GetZombieObject()
        {
            var zombies = ZombieManager.GetZombies();
            Zombie zombie = null;

            // If no record matches, the loop leaves the last record in zombie; an empty list gives
            // null.
            for (int i = 0; i < zombies.Count; i++)
            {
                zombie = zombies[i];
                if (gameObject == zombie.goZombie)
                {
                    break;
                }
            }
            return zombie;
        }
    }
}
