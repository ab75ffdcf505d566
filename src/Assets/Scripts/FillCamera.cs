/*
 * Fixes the main camera's aspect ratio at 5:3 when the object starts.
 */
using UnityEngine;

public class FillCamera : MonoBehaviour {
    
	void Start () {
        Camera.main.aspect = 5f / 3f;
    }
}
