/*
 * Updates the level-select screen from the stored lock flags. Awake shows each unlocked level as
 * open up to the first locked one. If the selected level is the one just before that locked level,
 * Awake marks the locked level for opening. Update then unlocks and animates that level once, or
 * unlocks level 0 on the very first play.
 */
using UnityEngine;
using System.Collections;

namespace Assets.Scripts.Level
{
    public class Manager : MonoBehaviour
    {

        public GameObject[] levels;

        ManagerLevel managerLevel;

        PlayPre playPre;

        bool openLevel;

        void Awake()
        {
            playPre = PlayPre.GetInstance();
            managerLevel = ManagerLevel.GetInstance();
            for (int i = 0; i < levels.Length; i++)
            {
                if (playPre.GetLockLevel(i) == PlayPre.UN_LOCK)
                {
                    levels[i].GetComponent<Animator>().Play("StateOpen");
                }
                else
                {
                    // E.g. with levels 0..2 unlocked and levelSelect 2, the loop stops at i=3 and
                    // sets openLevel.
                    if (managerLevel.GetLevelSelect() == i - 1)
                    {
                        openLevel = true;
                    }
                    break;
                }
            }
        }

        void Update()
        {
            int firstPlay = playPre.GetFirstPlay();
            if (firstPlay == PlayPre.FIRST_PLAY)
            {
                playPre.SetFirstPlay();
                playPre.SetUnlock(0);
                StartCoroutine(EnableBlock(levels[0]));
                openLevel = false;
            }
            else if (openLevel)
            {
                for (int i = 0; i < levels.Length; i++)
                {
                    if (playPre.GetLockLevel(i) == PlayPre.LOCK)
                    {
                        playPre.SetUnlock(i);
                        StartCoroutine(EnableBlock(levels[i]));
                        break;
                    }
                }
                openLevel = false;
            }
        }

        IEnumerator EnableBlock(GameObject level)
        {
            // The half-second delay comes before the unlock animation.
            yield return new WaitForSeconds(0.5f);
            level.GetComponent<Animator>().Play("StateChange");
        }
    }
}
