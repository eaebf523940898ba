using UnityEngine;

public class MouseLock : MonoBehaviour {
	
// Update is called once per frame
	void Update () {
        // Reapplied every frame because other code frees the cursor; disabling this component is
        // how the menu releases it.
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
	}
}
