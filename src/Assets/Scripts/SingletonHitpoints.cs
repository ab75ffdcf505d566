/*
 * Gives the starting hit points for each bird and zombie type from one shared instance. Callers
 * get the object through GetInstance, then call GetHitPointBirdInit or GetHitPointZombieInit with
 * an enum value. Each method maps groups of types onto the public byte constants, which use the
 * tiers 1, 2 and 3.
 */
using UnityEngine;

namespace Assets.Scripts
{
    class SingletonHitpoints
    {
        /// <summary>
        /// Birds in one tier share a value, so the switch returns one constant for the whole tier;
        /// black, blue and purple all resolve to 1.
        /// </summary>
        public static readonly byte BIRD_BLACK = 1, BIRD_BLUE = 1, BIRD_PURPLE = 1,
                                    BIRD_RED = 2, BIRD_GREEN = 2, BIRD_YELLOW = 2,
                                    BIRD_WHITE = 3;

        public static readonly byte ZOMBIE_HEAD_GREEN = 1, ZOMBIE_HEAD_BROWN = 1,
                                    ZOMBIE_BALD_GREEN = 2, ZOMBIE_BALD_PURPLE = 2, ZOMBIE_BALD_BLUE = 2,
                                    ZOMBIE_SWING = 3;
        private SingletonHitpoints() { }

        private static object syncRoot = new object();

        /// <summary>
        /// The method checks for an instance, takes the lock, then checks again, so a thread that
        /// waited on the lock finds the instance the other thread made and does not create a second
        /// one.
        /// </summary>
        public static SingletonHitpoints GetInstance()
        {
            if (instance == null)
            {
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new SingletonHitpoints();
                    }
                }
            }
            return instance;
        }

        private static SingletonHitpoints instance;

        public byte GetHitPointBirdInit(TypeBird typeBird)
        {
            byte hitPointBirdInit;

            switch (typeBird)
            {
                case TypeBird.BirdBlack:
                case TypeBird.BirdBlue:
                case TypeBird.BirdPurple:
                    hitPointBirdInit = BIRD_PURPLE;
                    break;
                case TypeBird.BirdRed:
                case TypeBird.BirdGreen:
                case TypeBird.BirdYellow:
                    hitPointBirdInit = BIRD_YELLOW;
                    break;
                case TypeBird.BirdWhite:
                    hitPointBirdInit = BIRD_WHITE;
                    break;

                // Any bird type not listed falls through to 0 hit points instead of failing.
                default:
                    hitPointBirdInit = 0;
                    break;
            }

            return hitPointBirdInit;
        }

        public byte GetHitPointZombieInit(TypeZombie typeZombie)
        {
            byte hitPointZombieInit;

            switch (typeZombie)
            {
                case TypeZombie.ZombieHeadGreen:
                case TypeZombie.ZombieHeadBrown:
                    hitPointZombieInit = ZOMBIE_HEAD_BROWN;
                    break;
                case TypeZombie.ZombieBaldGreen:
                case TypeZombie.ZombieBaldPurple:
                case TypeZombie.ZombieBaldBlue:
                    hitPointZombieInit = ZOMBIE_BALD_PURPLE;
                    break;
                case TypeZombie.ZombieSwing:
                    hitPointZombieInit = ZOMBIE_SWING;
                    break;

                // Zombie types not listed also get 0.
                default:
                    hitPointZombieInit = 0;
                    break;
            }

            return hitPointZombieInit;
        }
    }
}
