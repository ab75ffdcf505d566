/*
 * Keeps one shared static list of move strategies, registers each one after its CheckMoveBird
 * call, and advances them all on every Move.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.MoveBird
{
    class MoveBird
    {
        public static List<StrateryMoveBird> strateryMoveBirds;

        public MoveBird()
        {
            // Each new MoveBird replaces the static list, dropping the strategies registered
            // earlier.
            strateryMoveBirds = new List<StrateryMoveBird>();
        }

        public void Move()
        {
            // Runs from the end, so if a strategy is removed during its own Move, the others are
            // not skipped.
            for (int i = strateryMoveBirds.Count - 1; i >= 0; i--)
            {
                strateryMoveBirds[i].Move();
            }
        }

        public void CheckMoveBird(StrateryMoveBird strateryMoveBird, Vector2 fingerStartPos)
        {
            strateryMoveBird.CheckMoveBird(fingerStartPos);
            strateryMoveBirds.Add(strateryMoveBird);
        }
    }
}
