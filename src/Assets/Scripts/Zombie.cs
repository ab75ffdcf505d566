/*
 * Data for one zombie: its row y, horizontal position x, hit points taken from SingletonHitpoints
 * for its type, its GameObject, and whether it may keep walking.
 */
using UnityEngine;


namespace Assets.Scripts.ManagerBirdVsZombie
{
    public class Zombie
    {
        public int y;
        public float x;
        public byte hp;
        public GameObject goZombie;
        public bool canGo;
        public bool minusTimeLive;
        public TypeZombie typeZombie;
        private SingletonHitpoints hitPoints;

        public Zombie(TypeZombie typeZombie)
        {
            // Row -1 means not placed yet; ZombieManager.SpawnZombie assigns the real row.
            y = -1;
            canGo = true;
            this.typeZombie = typeZombie;
            hitPoints = SingletonHitpoints.GetInstance();
            SetHitPoint(typeZombie);
        }

        private void SetHitPoint(TypeZombie typeZombie)
        {
            hp = hitPoints.GetHitPointZombieInit(typeZombie);
        }
    }
}
