/*
 * Plays the game's sound effects through AudioSource references that other code stores in one
 * shared instance, and keeps the music on/off setting in PlayerPrefs under the key "Music". Each
 * Sound method reads that setting first and plays only when it is ON, so turning it off silences
 * new sounds without touching the AudioSources. GetInstance creates the instance lazily, without a
 * lock. The audio fields stay null until something such as SoundPlay fills them, so play calls
 * must come after that wiring.
 */
using UnityEngine;

namespace Assets.Scripts.Sound
{
    public class SingletonSound
    {
        public static readonly int OFF = 0, ON = 1;

        private static SingletonSound singletonSound;

        public AudioSource audioClick, audioBoom,
                           audioCoin, audioFly, audioDead,
                           audioBirdCollider, audioBg2, audioMove,
                           audioChain, audioVictory, audioLighting;

        private SingletonSound() { }

        public static SingletonSound GetInstance()
        {
            if (singletonSound == null)
            {
                singletonSound = new SingletonSound();
            }
            return singletonSound;
        }

        public void SoundClick()
        {
            if (GetStatusMusic() == ON)
            {
                audioClick.Play();
            }
        }

        public void SoundBoom()
        {
            if (GetStatusMusic() == ON)
            {
                audioBoom.Play();
            }
        }

        public void SoundCoin()
        {
            if (GetStatusMusic() == ON)
            {
                audioCoin.Play();
            }
        }

        public void SoundFly()
        {
            if (GetStatusMusic() == ON)
            {
                audioFly.Play();
            }
        }

        public void SoundDead()
        {
            if (GetStatusMusic() == ON)
            {
                audioDead.Play();
            }
        }

        public void SoundBg2()
        {
            if (GetStatusMusic() == ON)
            {
                audioBg2.Play();
            }
        }

        /// <summary>
        /// Stopping is not gated by the setting, so background music can be halted even while sound
        /// is off.
        /// </summary>
        public void StopSoundBg2()
        {
            audioBg2.Stop();
        }

        public void SoundBirdCollider()
        {
            if (GetStatusMusic() == ON)
            {
                audioBirdCollider.Play();
            }
        }

        public void SoundMove()
        {
            if (GetStatusMusic() == ON)
            {
                audioMove.Play();
            }
        }

        public void SoundLighting()
        {
            if (GetStatusMusic() == ON)
            {
                audioLighting.Play();
            }
        }

        public void SoundChain()
        {
            if (GetStatusMusic() == ON)
            {
                audioChain.Play();
            }
        }

        public void SoundVictory()
        {
            if (GetStatusMusic() == ON)
            {
                audioVictory.Play();
            }
        }

        /// <summary>
        /// Returns 1 (ON) when the key has never been stored, so sound starts enabled on first run.
        /// </summary>
        public int GetStatusMusic()
        {
            return PlayerPrefs.GetInt("Music", ON);
        }

        /// <summary>
        /// Flips the stored value: 1 becomes 0, and 0 or any other value becomes 1. Sounds already
        /// playing are not stopped.
        /// </summary>
        public void ChangeStateMusic()
        {
            if (GetStatusMusic() == ON)
            {
                PlayerPrefs.SetInt("Music", OFF);
            }
            else
            {
                PlayerPrefs.SetInt("Music", ON);
            }
        }
    }
}
