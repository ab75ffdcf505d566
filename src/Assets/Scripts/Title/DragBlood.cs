/*
 * Drives the blood aid: one blood object is spawned hidden at startup, shown and moved with the
 * pointer while dragging, and on release either used up or sent back. If Blood has set
 * isColliderFence, the item is hidden and returned to the icon, its cost is deducted and life time
 * is added. Otherwise FixedUpdate moves it toward the icon each physics step until it arrives,
 * then hides it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scripts.Title
{
    public class DragBlood : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public GameObject bloodIcon;

        private GameObject bloodSpawn;

        /// <summary>
        /// Static and set by Blood when it touches the fence; cleared here once a drop uses it.
        /// </summary>
        public static bool isColliderFence;

        private bool goBackToBloodIcon;

        void Awake()
        {
            bloodSpawn = Instantiate(bloodIcon);
            bloodSpawn.SetActive(false);
        }

        void FixedUpdate()
        {
            Vector2 posBloodSpawn, posBloodIcon;
            float step;

            if (goBackToBloodIcon)
            {
                posBloodSpawn = bloodSpawn.transform.position;
                // Treats this icon's position as a screen point and converts it to world space to
                // use as the return target.
                posBloodIcon = Camera.main.ScreenToWorldPoint(gameObject.transform.position);
                // Moves 8 world units per second, since Time.deltaTime inside FixedUpdate is the
                // fixed step.
                step = 8 * Time.deltaTime;

                // MoveTowards lands exactly on the target once it is within one step, so this
                // comparison eventually fails and the else branch hides the item.
                if (posBloodSpawn != posBloodIcon)
                {
                    bloodSpawn.transform.position = Vector3.MoveTowards(posBloodSpawn, posBloodIcon, step);
                }
                else
                {
                    bloodSpawn.SetActive(false);
                    goBackToBloodIcon = false;
                }
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            bloodSpawn.SetActive(true);   
            // Cancels any return still in progress, so FixedUpdate stops pulling the item while it
            // is held.
            goBackToBloodIcon = false;
        }

        public void OnDrag(PointerEventData eventData)
        {
            bloodSpawn.transform.position = Camera.main.ScreenToWorldPoint(eventData.position);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (isColliderFence)
            {
                bloodSpawn.SetActive(false);
                isColliderFence = false;
                bloodSpawn.transform.position = gameObject.transform.position;
                Score.MinusScore(Score.AID_BLOOD_COIN);
                TimeLive.AddTime();
            }
            else
            {
                goBackToBloodIcon = true;
            }
        }
    }
}
