/*
 * Plays the chain sound and opening animation of the high-score panel on load; Close plays the
 * closing sounds and animation, then loads the Main Menu scene after 0.8 s.
 */
using Assets.Scripts.Sound;
using UnityEngine;

public class HighScore : MonoBehaviour {

    public GameObject panelHighscore;

    SingletonSound singletonSound;

    Animator animator;

	// Use this for initialization
	void Awake () {
        singletonSound = SingletonSound.GetInstance();
        singletonSound.SoundChain();

        animator = panelHighscore.GetComponent<Animator>();
        animator.Play("Open");
	}

    public void Close()
    {
        singletonSound.SoundClick();
        singletonSound.SoundChain();

        animator.Play("Close");
        Invoke("MainMenu", 0.8f);
    }

    public void MainMenu()
    {
        Application.LoadLevel("Main Menu");
    }
}
