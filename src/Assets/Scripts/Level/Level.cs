/*
 * Holds one level's waves and speed, as ManagerLevel reads them through its JSON reader.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Level
{
    public class Level
    {
        public List<Wave> waves;
        public float speed;

        public Level(List<Wave> waves, float speed)
        {
            this.waves = waves;
            this.speed = speed;
        }
    }
}
