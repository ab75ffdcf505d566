/*
 * Plain data for waves: ZombieNumber pairs a zombie type with a count, and Wave adds integer
 * bounds xMin and xMax. Copying a Wave struct shares its zombies list.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Level
{
    public struct ZombieNumber
    {
        public TypeZombie typeZombie;
        public int numbZombie;

        public ZombieNumber(TypeZombie typeZombie, int numbZombie)
        {
            this.typeZombie = typeZombie;
            this.numbZombie = numbZombie;
        }
    }
    public struct Wave
    {
        public int xMin;
        public int xMax;
        public List<ZombieNumber> zombies;

        public Wave(int xMin, int xMax, List<ZombieNumber> zombies)
        {
            this.xMin = xMin;
            this.xMax = xMax;
            this.zombies = zombies;
        }
    }
}
