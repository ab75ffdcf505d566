using Assets.Scripts.AI;
using Assets.Scripts.ManagerBirdVsZombie;
using Assets.Scripts.PosBird;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.MoveBird
{
    /// <summary>
    /// Stratery moveBird
    /// </summary>
    public abstract class StrateryMoveBird
    {

        /// <summary>
        /// Speed of Bird
        /// </summary>
        public static float speedMoveBird;

        /// <summary>
        /// Translate bird
        /// </summary>
        protected Vector3 translateBird;

        /// <summary>
        /// List bird can be move
        /// </summary>
        protected List<Bird> lsBirdCanMove;

        /// <summary>
        /// List bird spawn
        /// </summary>
        protected List<Bird> spawnBirds;

        /// <summary>
        /// Save instance manage manager bird
        /// </summary>
        protected SingletonManagerBird singletonManagerBird;

        /// <summary>
        /// Save  all position of bird is going
        /// </summary>
        protected float[] deadlineBirdMove;
        /// <summary>
        /// Index on the moving axis where the far end of the run comes to rest: either the board
        /// edge or the cell next to the first blocking bird.
        /// </summary>
        protected int deadlinePositionMove;

        /// <summary>
        /// Save instance PosBird class
        /// </summary>
        private SingletonPosBird singletonPosBird;

        /// <summary>
        /// Effect attack
        /// </summary>
        protected EffectAttack effectAttack;

        /// <summary>
        /// Instance to delegate task find composition bird
        /// </summary>
        protected DelegateBFS delegateBFS;

        /// <summary>
        /// X position of bird is touching
        /// </summary>
        protected int xBirdTouch;

        /// <summary>
        /// Y position of bird is touching
        /// </summary>
        protected int yBirdTouch;

        
        
        /// <summary>
        /// Constructor
        /// </summary>
        public StrateryMoveBird()
        {
            // Created once and reused. Each AddBirdCanMove clears it before refilling.
            lsBirdCanMove = new List<Bird>();
            effectAttack = new EffectAttack();
            singletonPosBird = SingletonPosBird.GetInstance();
            delegateBFS = DelegateBFS.GetInstance();
            singletonManagerBird = SingletonManagerBird.GetInstance();
        }


        /*
         * Abstract Method
         */
        public abstract void Move();
        /// <summary>
        /// Each step relies on the fields the previous one set. Move then animates toward
        /// deadlineBirdMove.
        /// </summary>
        protected abstract void AddBirdCanMove();
        protected abstract void ArrangePosBird();
        protected abstract void DeleteBirdCantMove();
        protected abstract void GetDeadlineBirdMove();
        protected abstract void ChangePosVsNameBird();
        


        /// <summary>
        /// Replace pos of bird
        /// </summary>
        protected void ReplacePosBird(int posOld, int posNew)
        {
            // The shared board marks change here, so callers must move birds in an order that
            // frees a cell before another bird takes it.
            singletonPosBird.ReplacePosBird(posOld, posNew);
        }


        /// <summary>
        /// Check xBird pos xBirdTouch
        /// </summary>
        /// <param name="fingerStartPos">Pos start of finger</param>
        public void CheckMoveBird(Vector2 fingerStartPos)
        {
            // The order matters. The gap scan needs the sorted list, and the target lookup and
            // renaming need the trimmed list and deadlinePositionMove.
            spawnBirds = singletonManagerBird.GetBirdCantAttack();
            AddBirdCanMove();
            ArrangePosBird();
            DeleteBirdCantMove();
            GetDeadlineBirdMove();
            ChangePosVsNameBird();
        }


    }
}
