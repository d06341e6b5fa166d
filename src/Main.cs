/*
 * Forwards Unity lifecycle callbacks to the static App.
 */
using UnityEngine;

public class Main : MonoBehaviour {
    public bool RandomizeFrameRate;

    void Update() {
        App.Update();
    }

    void LateUpdate() {
        App.LateUpdate();
    }

    /// <summary>
    /// Losing focus is reported as a pause.
    /// </summary>
    void OnApplicationFocus(bool focus) {
        App.OnApplicationPause(!focus);
    }

    void OnApplicationPause(bool ispause) {
        App.OnApplicationPause(ispause);
    }

    void OnApplicationQuit() {
        App.OnApplicationQuit();
    }

    void OnGUI() {
        App.OnGUI();
    }
}
