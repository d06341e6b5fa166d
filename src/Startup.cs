using UnityEngine;

public class Startup : MonoBehaviour {

    void Awake() {
        // Boot only advances from None (before the first stage), so a repeated Awake does not restart startup.
        if (GStatusMgr.Instant.CurrentStatus == GStatusId.None) {
            GStatusMgr.Instant.EnterStatus(GStatusId.StartUp, null);
        }
    }
}
