using UnityEngine;

namespace Assets.Scripts.Title
{
    public class Blood : MonoBehaviour
    {
        void OnTriggerEnter2D(Collider2D other)
        {
            string nameGameObjectTouch;

            nameGameObjectTouch = other.gameObject.name;

            if (nameGameObjectTouch == "Fence")
            {
                DragBlood.isColliderFence = true;
            }
        }
    }
}
