/*
 * Drives the level-select screen. On Awake it plays the opening animation and sound and wires
 * fifteen level buttons. Each exit path plays the Close animation and then loads a scene by name
 * after a short delay, and LevelSelect stores the chosen level in ManagerLevel before the Play
 * scene is loaded.
 */
using Assets.Scripts.Level;
using Assets.Scripts.Sound;
using UnityEngine;
using UnityEngine.UI;

public class Select : MonoBehaviour
{
    /// <summary>
    /// Save level in game
    /// </summary>
    private ManagerLevel managerLevel;

    /// <summary>
    /// Save singleton sound
    /// </summary>
    private SingletonSound singletonSound;

    /// <summary>
    /// Save animator instance
    /// </summary>
    private Animator animator;

    /// <summary>
    /// Save level in game
    /// </summary>
    public Button level1, level2, level3, level4, level5, level6, level7, level8, level9, level10, level11, level12, level13, level14, level15;



    private void Awake()
    {
        managerLevel= ManagerLevel.GetInstance();
        singletonSound= SingletonSound.GetInstance();
        singletonSound.SoundChain();
        animator = GetComponent<Animator>();
        animator.Play("Open");
        // Button levelN passes N - 1, so the stored level is zero-based: level1 sends 0 and
        // level15 sends 14.
        level1.onClick.AddListener(() => LevelSelect(0));
        level2.onClick.AddListener(() => LevelSelect(1));
        level3.onClick.AddListener(() => LevelSelect(2));
        level4.onClick.AddListener(() => LevelSelect(3));
        level5.onClick.AddListener(() => LevelSelect(4));
        level6.onClick.AddListener(() => LevelSelect(5));
        level7.onClick.AddListener(() => LevelSelect(6));
        level8.onClick.AddListener(() => LevelSelect(7));
        level9.onClick.AddListener(() => LevelSelect(8));
        level10.onClick.AddListener(() => LevelSelect(9));
        level11.onClick.AddListener(() => LevelSelect(10));
        level12.onClick.AddListener(() => LevelSelect(11));
        level13.onClick.AddListener(() => LevelSelect(12));
        level14.onClick.AddListener(() => LevelSelect(13));
        level15.onClick.AddListener(() => LevelSelect(14));
    }

    public void Menu()
    {
        singletonSound.SoundClick();
        animator.Play("Close");
        singletonSound.SoundChain();
        // Invoke calls SelectMenu by name after 0.82 seconds of scaled time, so the Close
        // animation starts before the scene changes. Renaming the method breaks this call without
        // a compile error, and the call never fires while Time.timeScale is 0.
        Invoke("SelectMenu", 0.82f);
    }

    public void SelectMenu()
    {
        Application.LoadLevel("Main Menu");

    }

    public void LevelSelect(int level)
    {
        singletonSound.SoundClick();
        // The choice is stored in the ManagerLevel singleton before Play is invoked, the same way
        // Menu defers its load.
        managerLevel.SetLevelSelect(level);
        animator.Play("Close");
        singletonSound.SoundChain();
        Invoke("Play", 0.82f);
    }

    public void Play()
    {
        Application.LoadLevel("Play");
    }

}
