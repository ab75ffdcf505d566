/*
 * Builds the list of levels from the JSON text asset named Level, loaded through Resources and
 * parsed with LitJson. Read walks the top-level "level" array, and each entry gives a speed and a
 * "waves" array. GetWaves turns each wave's x_min, x_max and "zombies" array into a Wave.
 * GetZombie turns each zombie entry's type code and "numb" count into a ZombieNumber. Only reading
 * is done here.
 */
using LitJson;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Assets.Scripts.Level
{
    public class ReadVsWriteJsonLevel
    {
        public ReadVsWriteJsonLevel() { }

        public List<Level> Read()
        {
            List<Level> lsLevel = new List<Level>();
            // Needs a TextAsset named Level under a Resources folder; if the load or the cast
            // gives null, reading .text throws.
            TextAsset textAsset = Resources.Load("Level") as TextAsset;
            string str = textAsset.text;
            JsonData jsonData = JsonMapper.ToObject(str);
            JsonData jsonLevel = jsonData["level"];
            JsonData levelPresent = null;
            JsonData jsonWaves;
            float speedLevel;
            List<Wave> waves = null;

            for (int i = 0; i < jsonLevel.Count; i++)
            {
                levelPresent = jsonLevel[i];
                jsonWaves = levelPresent["waves"];
                // Values are parsed from their string form; InvariantCulture makes "1.5" read as
                // one and a half whatever the device locale.
                speedLevel = float.Parse(levelPresent["speed"].ToString(), CultureInfo.InvariantCulture.NumberFormat);
                waves = GetWaves(jsonWaves);
                lsLevel.Add(new Level(waves, speedLevel));
            }
            return lsLevel;
        }

        private List<Wave> GetWaves(JsonData jsonWaves)
        {
            List<Wave> waves = new List<Wave>();
            List<ZombieNumber> zombiesInWave;
            int xMin, xMax;
            JsonData jsonzombies;
            for (int i = 0; i < jsonWaves.Count; i++)
            {
                jsonzombies = jsonWaves[i]["zombies"];
                zombiesInWave = GetZombie(jsonzombies);
                // x_min and x_max must be integer strings; they become the horizontal spawn bounds
                // of the Wave.
                xMin = int.Parse(jsonWaves[i]["x_min"].ToString());
                xMax = int.Parse(jsonWaves[i]["x_max"].ToString());
                waves.Add(new Wave(xMin, xMax, zombiesInWave));
            }
            return waves;
        }

        private List<ZombieNumber> GetZombie(JsonData jsonZombies)
        {
            List<ZombieNumber> zombies = new List<ZombieNumber>();
            JsonData zombiePresent = null;
                
            int zombieType, numbZombie;
            for (int i = 0; i < jsonZombies.Count; i++)
            {
                zombiePresent = jsonZombies[i];
                zombieType = int.Parse(zombiePresent["zombie"].ToString());
                numbZombie = int.Parse(zombiePresent["numb"].ToString());
                zombies.Add(new ZombieNumber(GetEnumZombie(zombieType), numbZombie));
            }
            return zombies;
        }

        /// <summary>
        /// Codes 0 to 4 map to the first five listed types in order; any other code maps to
        /// ZombieBaldBlue.
        /// </summary>
        private TypeZombie GetEnumZombie(int typeZombie)
        {
            switch (typeZombie)
            {
                case 0:
                    return TypeZombie.ZombieHeadGreen;
                case 1:
                    return TypeZombie.ZombieHeadBrown;
                case 2:
                    return TypeZombie.ZombieBaldGreen;
                case 3:
                    return TypeZombie.ZombieBaldPurple;
                case 4:
                    return TypeZombie.ZombieBaldBlue;
                default:
                    return TypeZombie.ZombieBaldBlue;
            }
        }
    }
}
