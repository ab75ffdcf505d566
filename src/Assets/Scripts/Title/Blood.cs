/*
 * Sets the static DragBlood.isColliderFence flag when this object's trigger touches a GameObject
 * named "Fence"; DragBlood reads the flag when a drag ends.
 */
using UnityEngine;

namespace Assets.Scripts.Title
{
    public class Blood : MonoBehaviour
    {
        void OnTriggerEnter2D(Collider2D other)
        {
            if (other.gameObject.name == "Fence")
            {
                DragBlood.isColliderFence = true;
            }
        }
    }
}
