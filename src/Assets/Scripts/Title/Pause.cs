/*
 * Drives the pause panel. PauseOn opens it and freezes time, while Resume, Menu and Reset close it
 * with the chain sound and a fade-out. Menu and Reset also store a choice in LoadSence.typeSelect
 * for LoadSence to load. Before that, Reset clears the birds, bird positions, zombies and score so
 * the reloaded level starts fresh. This object's GraphicRaycaster is enabled only while the panel
 * is open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Assets.Scripts.PosBird;
using Assets.Scripts.ManagerBirdVsZombie;
using Assets.Scripts.Sound;
using Assets.Scripts.Level;
namespace Assets.Scripts.Title
{
    class Pause : MonoBehaviour
    {
        public GameObject fadeBackground, panelPause;

        private Animator animPause, animFadeBackground;
        private GraphicRaycaster graphicRaycaster;

        private SingletonPosBird singletonPosBird;

        private SingletonManagerBird singletonManagerBird;

        private SingletonSound singletonSound;

        private ManagerLevel managerLevel;

        void Start()
        {
            animPause = panelPause.GetComponent<Animator>();
            animFadeBackground = fadeBackground.GetComponent<Animator>();
            graphicRaycaster = GetComponent<GraphicRaycaster>();
            singletonPosBird = SingletonPosBird.GetInstance();
            singletonManagerBird = SingletonManagerBird.GetInstance();
            singletonSound = SingletonSound.GetInstance();
            managerLevel = ManagerLevel.GetInstance();
        }

        public void Menu()
        {
            managerLevel.SetLevelSelect(-1);
            singletonSound.SoundClick();
            graphicRaycaster.enabled = false;
            animPause.Play("Close");
            singletonSound.SoundChain();
            animFadeBackground.Play("Fade out background");
            // Stopped before leaving; SoundPlay plays it again on its next Awake.
            singletonSound.StopSoundBg2();

            LoadSence.typeSelect = LoadSence.MAIN_MENU;
        }

        public void Resume()
        {
            singletonSound.SoundClick();
            graphicRaycaster.enabled = false;
            animPause.Play("Close");
            singletonSound.SoundChain();
            animFadeBackground.Play("Fade out background");
        }

        public void Reset()
        {
            singletonSound.SoundClick();
            graphicRaycaster.enabled = false;
            animPause.Play("Close");
            singletonSound.SoundChain();
            animFadeBackground.Play("Fade out background");
            singletonManagerBird.ResetLevel();
            singletonPosBird.ResetPosBird();
            ZombieManager.ResetLevel();
            Score.ResetLevel();

            LoadSence.typeSelect = LoadSence.RESET_LEVEL;
        }

        public void PauseOn()
        {
            singletonSound.SoundClick();
            graphicRaycaster.enabled = true;
            animPause.Play("Open");
            animFadeBackground.Play("Fade in background");
            singletonSound.SoundChain();
            // Freezes game time until timeScale is set again, as LoadSence.SelectInPause does.
            Time.timeScale = 0;
        }
    }
}
