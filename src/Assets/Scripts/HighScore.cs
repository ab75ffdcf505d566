using Assets.Scripts.Sound;
using UnityEngine;

public class HighScore : MonoBehaviour {

    public GameObject panelHighscore;

    SingletonSound singletionSound;

    Animator animator;

	// Use this for initialization
	void Awake () {
        singletionSound = SingletonSound.GetInstance();
        singletionSound.SoundChain();

        animator = panelHighscore.GetComponent<Animator>();
        animator.Play("Open");
	}

    public void Close()
    {
        singletionSound.SoundClick();
        singletionSound.SoundChain();

        animator.Play("Close");
        Invoke("MainMenu", 0.8f);
    }

    public void MainMenu()
    {
        Application.LoadLevel("Main Menu");
    }
}
