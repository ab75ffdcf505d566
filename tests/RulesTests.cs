/*
 * Checks level data, zombie spawning by type and starting hit points for each bird and zombie
 * kind. The managers are shared instances, and test parallelization is turned off for the
 * assembly.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts;
using Assets.Scripts.Level;
using Assets.Scripts.ManagerBirdVsZombie;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BirdVsZombie.Tests
{
    public class RulesTests
    {
        [Fact]
        public void LevelDataHoldsFifteenLevelsWithTheirSpeedWavesAndZombies()
        {
            ManagerLevel managerLevel = ManagerLevel.GetInstance();
            // GetSpeed takes no index, so the speed checked below belongs to the level selected
            // here.
            managerLevel.SetLevelSelect(6);

            List<Wave> waves = managerLevel.GetWaves(6);

            Assert.Equal(0.6f, managerLevel.GetSpeed(), 3);
            Assert.Equal(3, waves.Count);
            Assert.Equal(7, waves[2].zombies[0].numbZombie);
            Assert.Equal(TypeZombie.ZombieBaldGreen, waves[2].zombies[0].typeZombie);
            Assert.Equal(4, waves[2].xMin);
            Assert.Equal(13, waves[2].xMax);
            Assert.Equal(2, managerLevel.GetWaves(0).Count);
            Assert.Equal(TypeZombie.ZombieBaldBlue, managerLevel.GetWaves(14)[3].zombies[0].typeZombie);
            // Index 15 throws, so the valid levels are 0 through 14.
            Assert.Throws<ArgumentOutOfRangeException>(() => managerLevel.GetWaves(15));
        }

        [Fact]
        public void EachZombieTypeSpawnsItsOwnPrefab()
        {
            Engine.Reset();
            FactorySpawnZombie factory = new GameObject("SpawnZombie").AddComponent<FactorySpawnZombie>();
            TypeZombie[] types = (TypeZombie[])Enum.GetValues(typeof(TypeZombie));
            // There is one empty object per type, in enum order and named after that type.
            factory.zombies = Array.ConvertAll(types, type => new GameObject(type.ToString()));

            foreach (TypeZombie type in types)
            {
                // Unity names a copy after its source with a (Clone) suffix, so this ties each
                // type to its own prefab.
                Assert.Equal(type + "(Clone)", factory.SpawnZombie(type).name);
            }
        }

        [Fact]
        public void HitPointsFollowTheKindOfBirdAndZombie()
        {
            SingletonHitpoints hitpoints = SingletonHitpoints.GetInstance();

            // Expected values follow the enum's value order from Enum.GetValues.
            Assert.Equal(new byte[] { 1, 1, 2, 2, 1, 2, 3 },
                Array.ConvertAll((TypeBird[])Enum.GetValues(typeof(TypeBird)), hitpoints.GetHitPointBirdInit));
            Assert.Equal(new byte[] { 1, 1, 2, 2, 2, 3 },
                Array.ConvertAll((TypeZombie[])Enum.GetValues(typeof(TypeZombie)), hitpoints.GetHitPointZombieInit));
        }
    }
}
