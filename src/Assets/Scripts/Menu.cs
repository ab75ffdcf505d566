/*
 * Main menu behaviour. On its first Awake it creates two persistent sound objects and hands their
 * AudioSources to SingletonSound, then keeps the sound button's sprite in step with the music
 * state. The button handlers play the click sound and then load the Select or Highscore scene,
 * quit, or toggle music.
 */
using Assets.Scripts.Level;
using Assets.Scripts.Sound;
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
    private PlayPre playPre;
    private SingletonSound singletonSound;

    /// <summary>
    /// These are static so the null check in Awake holds across reloads of the menu scene; together
    /// with DontDestroyOnLoad, the sound objects are created only once.
    /// </summary>
    private static GameObject soundclick;
    private static GameObject soundChain;

    public GameObject soundclickPrefab;
    public GameObject soundChainPrefab;
    public Image sound;
    public Sprite soundOn;
    public Sprite soundOff;
    public InputField inputName;

    private void Awake()
    {
        singletonSound = SingletonSound.GetInstance();
        if (soundclick == null)
        {
            soundclick = Instantiate(soundclickPrefab);
            soundChain = Instantiate(soundChainPrefab);
            DontDestroyOnLoad(soundclick);
            DontDestroyOnLoad(soundChain);

            singletonSound.audioClick = soundclick.GetComponent<AudioSource>();
            singletonSound.audioChain = soundChain.GetComponent<AudioSource>();
        }

        // Only the call itself matters here; the returned instance is not kept.
        ManagerLevel.GetInstance();

        if (singletonSound.GetStatusMusic() == SingletonSound.ON)
        {
            sound.GetComponent<Image>().sprite = soundOn;
        }
        else
        {
            sound.GetComponent<Image>().sprite = soundOff;
        }
        
    }

    private void Start()
    {
        playPre = PlayPre.GetInstance();
        // The pref reads INPUT_NAME until SetPreInputName runs, so cls_public.getEmail is called
        // only on a start where that key is absent or was reset.
        if (playPre.GetPreInputName() == PlayPre.INPUT_NAME)
        {
            cls_public.getEmail();
            playPre.SetPreInputName();
        }
    }

    public void Play()
    {
        singletonSound.SoundClick();
        Application.LoadLevel("Select"); 
    }

    public void Score()
    {
        singletonSound.SoundClick();
        Application.LoadLevel("Highscore");
    }

    public void Quit()
    {
        singletonSound.SoundClick();
        cls_public.ExitGame();
    }

    /// <summary>
    /// The state is checked before toggling, so the sprite shows the new state; the click sound
    /// plays after the toggle.
    /// </summary>
    public void Music()
    {
        
        if (singletonSound.GetStatusMusic() == SingletonSound.ON)
        {
            singletonSound.ChangeStateMusic();
            sound.GetComponent<Image>().sprite = soundOff;
        }
        else
        {
            singletonSound.ChangeStateMusic();
            sound.GetComponent<Image>().sprite = soundOn;
        }
        singletonSound.SoundClick();
    }
}
