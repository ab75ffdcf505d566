/*
 * Handles the bomb aid. The cost is taken as soon as a drag starts, and a hidden icon copy follows
 * the pointer. On release the icon is swapped for the explosion object at the same spot, with a
 * boom sound. A coroutine hides the explosion after 0.6 seconds, so the same two spawned objects
 * are reused on every drag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using Assets.Scripts.Sound;

namespace Assets.Scripts.Title
{
    public class DragBomb : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public GameObject bombIcon, bombAttack;

        private GameObject bombIconSpawn, bombAttackSpawn;

        private SingletonSound singletonSound;

        private readonly float TIME_TO_DISABLE_BOMB = 0.6f;

        void Awake()
        {
            bombIconSpawn = Instantiate(bombIcon);
            bombAttackSpawn = Instantiate(bombAttack);
            bombIconSpawn.SetActive(false);
            bombAttackSpawn.SetActive(false);
            singletonSound = SingletonSound.GetInstance();
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            Score.MinusScore(Score.AID_BOMB_COIN);
            bombIconSpawn.SetActive(true);
        }

        public void OnDrag(PointerEventData eventData)
        {
            bombIconSpawn.transform.position = Camera.main.ScreenToWorldPoint(eventData.position);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            bombIconSpawn.SetActive(false);
            bombAttackSpawn.SetActive(true);
            singletonSound.SoundBoom();
            bombAttackSpawn.transform.position = bombIconSpawn.transform.position;
            // WaitForSeconds follows Time.timeScale, so while time is frozen at 0 the explosion is
            // not hidden until time resumes.
            StartCoroutine("DisableBombAttackSpawn");
        }

        IEnumerator DisableBombAttackSpawn()
        {
            yield return new WaitForSeconds(TIME_TO_DISABLE_BOMB);
            bombAttackSpawn.SetActive(false);
        }
    }
}
