using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Assets.Scripts.Level;
using Assets.Scripts.ManagerBirdVsZombie;
using Assets.Scripts.PosBird;
using UnityEngine;

namespace BirdVsZombie.Tests
{
    /// <summary>
    /// Plays the example as a user would: starts it, types commands and reads what it printed.
    /// </summary>
    internal static class Game
    {
        private static StringWriter output;

        /// <summary>
        /// Where the game sends its scores: no server listens there unless a test starts one.
        /// </summary>
        public static string server = "http://127.0.0.1:9";

        public static void Start(int seed = 1)
        {
            // Seed and score server go through the environment and are set before the program
            // starts.
            Environment.SetEnvironmentVariable("SEED", seed.ToString());
            Environment.SetEnvironmentVariable("SCORE_SERVER", server);
            // Clearing prefs and resetting statics keeps one test's unlocks, bests and singletons
            // from reaching the next.
            PlayerPrefs.DeleteAll();
            ResetStatics();
            output = new StringWriter();
            // Do slices this writer's text, so everything the game prints must land here.
            Console.SetOut(output);
            Example.Program.Start();
        }

        /// <summary>
        /// The game's static fields (singletons, the level chosen, flags) as a fresh start has them, read before
        /// any test runs.
        /// </summary>
        private static (FieldInfo field, object value)[] freshStatics;

        /// <summary>
        /// Runs when the test assembly loads, before any test has changed a static.
        /// </summary>
        [ModuleInitializer]
        internal static void ReadFreshStatics()
        {
            // Open generic types cannot be read, and const and readonly fields cannot be set back,
            // so they are left out.
            freshStatics = typeof(BoardManager).Assembly.GetTypes().Where(type => !type.ContainsGenericParameters)
                .SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(field => !field.IsLiteral && !field.IsInitOnly)
                .Select(field => (field, field.GetValue(null))).ToArray();
        }

        private static void ResetStatics()
        {
            foreach ((FieldInfo field, object value) in freshStatics)
            {
                field.SetValue(null, value);
            }
        }

        /// <summary>
        /// Runs the commands and returns what they printed.
        /// </summary>
        public static string Do(params string[] commands)
        {
            // Only the text printed after this point is returned.
            int start = output.GetStringBuilder().Length;
            foreach (string command in commands)
            {
                Example.Program.Execute(command);
            }
            return output.ToString().Substring(start);
        }

        /// <summary>
        /// Opens the level as a player would who has won the levels before it.
        /// </summary>
        public static void Play(int level, int seed = 1)
        {
            Start(seed);
            // Play(3) calls SetUnlock with 0, 1 and 2.
            for (int i = 0; i < level; i++)
            {
                PlayPre.GetInstance().SetUnlock(i);
            }
            // One second lets the level select open, and 0.9 lets play start.
            Do("click Play", "wait 1", "click Level" + level, "wait 0.9");
        }

        /// <summary>
        /// The board as show prints it, indexed by row: two characters a cell, a bird's letter or '.', then '*'
        /// where it glows.
        /// </summary>
        public static string[] Board()
        {
            // A board line is a one-character row label, " | ", then eight characters; show prints
            // the top row first, so reversing puts row 0 at index 0.
            return Do("show").Split('\n').Where(line => line.Length > 12 && line.Substring(1, 3) == " | ")
                .Select(line => line.Substring(4, 8)).Reverse().ToArray();
        }

        /// <summary>
        /// Fills every house with birds of two kinds in turn, so that no two alike touch.
        /// </summary>
        public static void FullBoardWithNoGroup()
        {
            // House i is column i % 4, row i / 4, kind (column + row) % 2, a checkerboard over 28
            // houses; i = 6 gives column 2, row 1, kind 1.
            Birds(Enumerable.Range(0, 28).Select(i => (i % 4, i / 4, (i % 4 + i / 4) % 2)).ToArray());
        }

        /// <summary>
        /// Fills rows first to last of the three right columns with birds and sends them from the edge.
        /// </summary>
        public static string Attack(int first, int last)
        {
            Birds(Enumerable.Range(first, last - first + 1).SelectMany(row => new[] { (1, row, 0), (2, row, 0), (3, row, 0) }).ToArray());
            // Column 3 is the edge, so this swipe sends the birds instead of sliding them.
            return Do("swipe 3 " + first + " right", "wait 2");
        }

        /// <summary>
        /// Sends birds through the rows of the wave's zombies until none is left; a dying zombie takes every bird
        /// of its row, so a row of two takes two tries.
        /// </summary>
        public static string KillWave()
        {
            string played = string.Empty;
            Zombie[] wave = ZombieManager.GetZombies().ToArray();
            // Only zombies of the starting wave count, so a new wave does not keep the loop going;
            // it makes five tries at most.
            for (int tries = 0; tries < 5 && ZombieManager.GetZombies().Intersect(wave).Any(); tries++)
            {
                int[] rows = ZombieManager.GetZombies().Intersect(wave).Select(z => z.y).ToArray();
                played += Attack(rows.Min(), rows.Max()) + Do("wait 1");
            }
            return played;
        }

        public static float Life()
        {
            return GameObject.Find("TimeLive").transform.localScale.x;
        }

        public static int Count(string name)
        {
            return Engine.ActiveObjects().Count(go => go.name == name);
        }

        /// <summary>
        /// Empties the board, then puts a bird of that kind on each cell, as BoardManager spawns one.
        /// </summary>
        public static void Birds(params (int column, int row, int type)[] birds)
        {
            // The board is emptied and a frame passes before the new birds go in.
            SingletonManagerBird.GetInstance().ResetLevel();
            SingletonPosBird.GetInstance().ResetPosBird();
            Do("wait 0.02");
            foreach ((int column, int row, int type) in birds)
            {
                // Houses are numbered row by row.
                int pos = row * BoardManager.NUMBER_HOUSE_BIRD_HOR + column;
                GameObject bird = GameObject.Find("SpawnBird").GetComponent<FactorySpawnBird>().SpawnBird(type);
                bird.transform.parent = GameObject.Find("Board").transform;
                // Birds stand 0.2 above their house.
                bird.transform.position = BoardManager.lsHouseBird[pos].transform.position + new Vector3(0, 0.2f, 0);
                bird.name = pos.ToString();
                SingletonPosBird.GetInstance().ReplacePosBird(pos, pos);
                SingletonManagerBird.GetInstance().AddBird(new Bird(bird, column, row, type));
            }
        }
    }
}
