/*
 * Estimates frame rate by counting Update calls in 500 ms windows of Environment.TickCount.
 */
using UnityEngine;
using System;

public class Profile : MonoBehaviour {
    private int frame;
    private float frameRate;
    private int timeStamp;
    private int checkInterval = 500;

    void Start() {

        int n = 0;

        timeStamp = System.Environment.TickCount;
    }

    void Update() {
        int now = System.Environment.TickCount - timeStamp;

        if (now >= checkInterval) {
            // 30 frames in a 500 ms window gives 30 * 1000 / 500 = 60.
            frameRate = frame * 1000.0f / checkInterval;
            frame = 0;
            timeStamp = System.Environment.TickCount;
        } else {
            frame++;
        }
    }

    void OnGUI() {
    }

    private void SetLayerMask(Camera camera, string name) {
        int layer = LayerMask.NameToLayer(name);
        int mask = 1 << layer;

        int src = camera.cullingMask;

        // XOR toggles the named layer, so a second call restores the mask.
        camera.cullingMask = src ^ mask;
    }

}
