/*
 * Builds the persistent sound objects once, hands their AudioSources to SingletonSound, then
 * starts the background music. The spawned objects sit in static fields, so later SoundPlay
 * instances see them, and DontDestroyOnLoad keeps them alive across scene loads. Later Awake calls
 * reuse them and only start the music.
 */
using UnityEngine;

namespace Assets.Scripts.Sound
{
    public class SoundPlay : MonoBehaviour
    {

        public GameObject soundBoomPre, soundCoinPre, soundFlyPre, soundDeadPre,
                          soundBirdCollPre, soundBg2Pre, soundMoveBirdPre,
                          soundVitoryPre, soundLightingPre;

        /// <summary>
        /// These fields are static so that every later SoundPlay sees the objects built by the
        /// first Awake; soundBoom being non-null marks that setup is done.
        /// </summary>
        private static GameObject soundBoom, soundCoin, soundFly, soundDead,
                                    soundBirdColl, soundBg2, soundMoveBird, soundVictory,
                                    soundLighting;

        private SingletonSound singletonSound;

        void Awake()
        {
            singletonSound = SingletonSound.GetInstance();

            // Only the first Awake in a run instantiates the prefabs; without this check, every
            // scene load would add another set of sound objects.
            if (soundBoom == null)
            {
                soundBoom = Instantiate(soundBoomPre);
                soundCoin = Instantiate(soundCoinPre);
                soundFly = Instantiate(soundFlyPre);
                soundDead = Instantiate(soundDeadPre);
                soundBirdColl = Instantiate(soundBirdCollPre);
                soundBg2 = Instantiate(soundBg2Pre);
                soundMoveBird = Instantiate(soundMoveBirdPre);
                soundVictory = Instantiate(soundVitoryPre);
                soundLighting = Instantiate(soundLightingPre);

                DontDestroyOnLoad(soundBoom);
                DontDestroyOnLoad(soundCoin);
                DontDestroyOnLoad(soundFly);
                DontDestroyOnLoad(soundDead);
                DontDestroyOnLoad(soundBirdColl);
                DontDestroyOnLoad(soundBg2);
                DontDestroyOnLoad(soundMoveBird);
                DontDestroyOnLoad(soundVictory);
                DontDestroyOnLoad(soundLighting);

                singletonSound.audioBoom = soundBoom.GetComponent<AudioSource>();
                singletonSound.audioCoin = soundCoin.GetComponent<AudioSource>();
                singletonSound.audioFly = soundFly.GetComponent<AudioSource>();
                singletonSound.audioDead = soundDead.GetComponent<AudioSource>();
                singletonSound.audioBirdCollider = soundBirdColl.GetComponent<AudioSource>();
                singletonSound.audioBg2 = soundBg2.GetComponent<AudioSource>();
                singletonSound.audioMove = soundMoveBird.GetComponent<AudioSource>();
                singletonSound.audioVictory = soundVictory.GetComponent<AudioSource>();
                singletonSound.audioLighting = soundLighting.GetComponent<AudioSource>();
            }

            // This runs on every Awake, including when the objects already exist, so Play is
            // called on the background track whenever a scene with this component loads, subject
            // to the music setting.
            singletonSound.SoundBg2();
        }
    }
}
