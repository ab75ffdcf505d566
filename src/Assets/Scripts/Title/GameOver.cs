/*
 * Shows the game-over panel and handles its Menu and Reset buttons. EndGame plays the death and
 * chain sounds, opens the panel, fills the score texts, records the level score through
 * ManagerLevel and freezes time. Menu and Reset act only after EndGame has finished. Each one
 * closes the panel, resets shared game state and sets LoadSence.typeSelect, leaving the actual
 * scene load to LoadSence.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.PosBird;
using Assets.Scripts.ManagerBirdVsZombie;
using Assets.Scripts.Sound;
using Assets.Scripts.Level;

namespace Assets.Scripts.Title
{
    public class GameOver : MonoBehaviour
    {
        public GameObject fadeBackground, panelGameOver, pause;
        public Text score, bestBefore, totalScore;
        public EffectAttack effectAttack;
        public Text coin, wave;
        public GameObject armor;

        private Animator animGameOver, animFadeBackground;
        private GraphicRaycaster graphicRaycaster;
        /// <summary>
        /// canTouchResume keeps the buttons inactive until the panel is open. gameEnd starts true
        /// and is cleared by the first EndGame, so later calls on this instance do nothing.
        /// </summary>
        private bool canTouchResume, gameEnd = true;

        private SingletonPosBird singletonPosBird;

        private SingletonManagerBird singletonManagerBird;

        private SingletonSound singletonSound;

        private ZombieManager zombieManager;

        private FactoryCoin factoryCoin;

        private ManagerLevel managerLevel;

        void Start()
        {
            canTouchResume = false;

            animGameOver = panelGameOver.GetComponent<Animator>();

            animFadeBackground = fadeBackground.GetComponent<Animator>();

            graphicRaycaster = pause.GetComponent<GraphicRaycaster>();

            singletonPosBird = SingletonPosBird.GetInstance();

            singletonManagerBird = SingletonManagerBird.GetInstance();

            singletonSound = SingletonSound.GetInstance();

            managerLevel = ManagerLevel.GetInstance();

            factoryCoin = FactoryCoin.GetInstance();

            // Replaces any EffectAttack assigned in the Inspector with a new instance, which Reset
            // later turns off.
            effectAttack = new EffectAttack();

            cls_public.ShowAdmodFull();
        }

        public void EndGame()
        {
            if (gameEnd)
            {
                singletonSound.SoundDead();

                gameEnd = false;
                // Turns on the raycaster of the pause object so the panel's buttons receive
                // clicks.
                graphicRaycaster.enabled = true;
                animGameOver.Play("Open");
                animFadeBackground.Play("Fade in background");
                singletonSound.SoundChain();
                score.text = "Score : " + Score.GetCoin();
                // Read before UpdateScoreLevel, so the text shows the best score as it was before
                // this run is recorded.
                bestBefore.text = "Best score in level before : " + managerLevel.GetBestScoreBefore();
                managerLevel.UpdateScoreLevel(Score.GetCoin());
                totalScore.text = "Total score in game : " + managerLevel.GetTotalScore();
                // Freezes scaled time; LoadSence.SelectInPause sets it back to 1 before loading
                // the next scene.
                Time.timeScale = 0;
                canTouchResume = true;
            }
            
        }

        public void Menu()
        {
            if (canTouchResume)
            {
                managerLevel.SetLevelSelect(-1);
                graphicRaycaster.enabled = false;
                canTouchResume = false;
                animGameOver.Play("Close");
                animFadeBackground.Play("Fade out background");
                singletonSound.SoundChain();
                singletonSound.StopSoundBg2();
                factoryCoin.ResetLevel();

                // Only records the choice; LoadSence.SelectInPause reads it to pick the scene.
                LoadSence.typeSelect = LoadSence.MAIN_MENU;
            }
        }

        public void Reset()
        {
            if (canTouchResume)
            {
                graphicRaycaster.enabled = false;
                canTouchResume = false;
                animGameOver.Play("Close");
                animFadeBackground.Play("Fade out background");
                singletonManagerBird.ResetLevel();
                singletonPosBird.ResetPosBird();
                ZombieManager.ResetLevel();
                effectAttack.TurnOff();
                factoryCoin.ResetLevel();

                LoadSence.typeSelect = LoadSence.RESET_LEVEL;
            }
        }
    }
    
}
