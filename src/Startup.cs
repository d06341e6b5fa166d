using UnityEngine;

public class Startup : MonoBehaviour {

    void Awake() {
        // Boot only advances from IndieInit, so a repeated Awake does not restart startup.
        if (GStatusMgr.Instant.CurrentStatus == GStatusId.IndieInit) {
            GStatusMgr.Instant.EnterStatus(GStatusId.StartUp, null);
        }
    }
}
