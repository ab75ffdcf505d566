using Assets.Scripts.PosBird;
using Assets.Scripts.Sound;
using Assets.Scripts.Title;
using Assets.Scripts.ManagerBirdVsZombie;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Level;

namespace Assets.Scripts
{
    /// <summary>
    /// Next Level
    /// </summary>
    public class NextLevel : MonoBehaviour
    {

        /// <summary>
        /// Save instance pause
        /// </summary>
        public GameObject fadeBackground, pause;

        /// <summary>
        /// Save animator pause
        /// </summary>
        private Animator animNextLevel, animFadeBackground;

        /// <summary>
        /// Save instance GraphicRaycaster
        /// </summary>
        private GraphicRaycaster graphicRaycaster;

        /// <summary>
        /// Variable to check can touch resume button
        /// </summary>
        private bool canTouchResume;

        /// <summary>
        /// Save instance singleton pos of bird
        /// </summary>
        private SingletonPosBird singletonPosBird;

        /// <summary>
        /// Save instance singleton manager bird
        /// </summary>
        private SingletonManagerBird singletonManagerBird;

        /// <summary>
        /// Save instance singleton sound
        /// </summary>
        private SingletonSound singletonSound;

        /// <summary>
        /// Create, delete coin
        /// </summary>
        private FactoryCoin factoryCoin;


        /// <summary>
        /// Save level in game
        /// </summary>
        private ManagerLevel managerLevel;

        /// <summary>
        /// Text to show result score
        /// </summary>
        public Text score, bestBefore, totalScore;

        /// <summary>
        /// Variable to check end game
        /// </summary>
        private bool gameEnd= true;

        /// <summary>
        /// Type select
        /// </summary>
        private int typeSelect;

        /// <summary>
        /// Constant
        /// </summary>
        private readonly byte NEXT_LEVEL= 1;
        /// <summary>
        /// Left at its default of 0, so typeSelect reads as MAIN_MENU until Next sets NEXT_LEVEL.
        /// </summary>
        private readonly byte MAIN_MENU;





        // Use this for initialization
        void Start()
        {
            canTouchResume = false;
            animNextLevel= GetComponent<Animator>();
            animFadeBackground= fadeBackground.GetComponent<Animator>();
            graphicRaycaster= pause.GetComponent<GraphicRaycaster>();
            singletonPosBird= SingletonPosBird.GetInstance();
            singletonManagerBird= SingletonManagerBird.GetInstance();
            singletonSound= SingletonSound.GetInstance();
            managerLevel= ManagerLevel.GetInstance();
            factoryCoin= FactoryCoin.GetInstance();
        }


        /// <summary>
        /// End game
        /// </summary>
        public void EndGame()
        {
            // gameEnd turns false on the first call, so later calls do nothing.
            if(gameEnd)
            {
                singletonSound.StopSoundBg2();
                singletonSound.SoundVictory();
                gameEnd= false;
                graphicRaycaster.enabled = true;
                animNextLevel.Play("open");
                animFadeBackground.Play("Fade in background");
                singletonSound.SoundChain();
                //Update total score
                score.text = "Score : " + Score.GetCoin();
                // The best score is read before UpdateScoreLevel stores this level's coins, so it
                // shows the previous best.
                bestBefore.text = "Best score in level before : " 
                    + managerLevel.GetBestScoreBefore();
                managerLevel.UpdateScoreLevel(Score.GetCoin());
                totalScore.text = "Total score in game : " + managerLevel.GetTotalScore();

                // Pauses scaled time. canTouchResume is set only after this, so Menu and Next do
                // nothing until EndGame has run.
                Time.timeScale = 0;
                canTouchResume = true;
            }

        }


        /// <summary>
        /// Method main menu
        /// </summary>
        public void Menu()
        {
            // canTouchResume is cleared on first use, so a second press is ignored.
            if (canTouchResume)
            {
                graphicRaycaster.enabled = false;
                canTouchResume = false;
               
                animNextLevel.Play("close");
                animFadeBackground.Play("Fade out background");

                singletonSound.SoundChain();
                factoryCoin.ResetLevel();
                singletonSound.StopSoundBg2();
                //Update type select
                typeSelect= MAIN_MENU;
            }
            
        }

       

        /// <summary>
        /// Method next
        /// </summary>
        public void Next()
        {
            // Same guard as Menu. The raycaster is disabled so the panel takes no more input.
            if (canTouchResume)
            {
                animNextLevel.Play("close");
                animFadeBackground.Play("Fade out background");
                singletonSound.SoundChain();
                singletonSound.StopSoundBg2();
                graphicRaycaster.enabled = false;
                canTouchResume = false;
                factoryCoin.ResetLevel();
                typeSelect= NEXT_LEVEL;
            }
        }


        /// <summary>
        /// Select sence
        /// </summary>
        private void SelectSence()
        {
            // EndGame left timeScale at 0, so it is restored before the scene changes.
            Time.timeScale = 1;
            // Any value other than NEXT_LEVEL loads the main menu.
            if (typeSelect == NEXT_LEVEL)
            {
                Application.LoadLevel("Select");
            }
            else
            {
                Application.LoadLevel("Main Menu");
            }
        }
        
    }
}
