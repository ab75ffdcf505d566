/*
 * Handles the lightning aid the same way as the bomb. 15 coins are taken when a drag begins, and a
 * hidden icon copy follows the pointer. Release shows the strike object, plays the lightning
 * sound, and hides the strike again after 0.6 seconds of scaled time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using Assets.Scripts.Sound;

namespace Assets.Scripts.Title
{
    public class DragLighting : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public GameObject lightingIcon, lightingAttack;

        private GameObject lightingIconSpawn, lightingAttackSpawn;

        private SingletonSound singletonSound;

        private readonly float TIME_TO_DISABLE_LIGHTING = 0.6f;

        void Awake()
        {
            lightingIconSpawn = Instantiate(lightingIcon);
            lightingAttackSpawn = Instantiate(lightingAttack);
            lightingIconSpawn.SetActive(false);
            lightingAttackSpawn.SetActive(false);
            singletonSound = SingletonSound.GetInstance();
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            // The cost is charged at the start of the drag, before the player has chosen where to
            // drop.
            Score.MinusScore(Score.AID_LIGHTING_COIN);
            lightingIconSpawn.SetActive(true);
        }

        public void OnDrag(PointerEventData eventData)
        {
            lightingIconSpawn.transform.position = Camera.main.ScreenToWorldPoint(eventData.position);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            lightingIconSpawn.SetActive(false);
            lightingAttackSpawn.SetActive(true);
            singletonSound.SoundLighting();
            // Only the horizontal drop position is kept; y is fixed at -0.5 wherever the pointer
            // was released.
            lightingAttackSpawn.transform.position = new Vector2(lightingIconSpawn.transform.position.x, -0.5f);
            StartCoroutine("DisableLightingAttackSpawn");
        }

        IEnumerator DisableLightingAttackSpawn()
        {
            yield return new WaitForSeconds(TIME_TO_DISABLE_LIGHTING);
            lightingAttackSpawn.SetActive(false);
        }
    }
}
