/*
 * Reloads the currently loaded scene by name when clicked.
 */
using UnityEngine;

public class RestartLevelOnClick : MonoBehaviour {

    void OnClick()
    {
        Application.LoadLevel(Application.loadedLevelName);
    }
}
