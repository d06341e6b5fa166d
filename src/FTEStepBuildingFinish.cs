/*
 * Lets the player finish the building job by hand. The mask is lifted, and each frame the first
 * active button among the instant-dialog and build-dialog free or speed-up buttons gets focus.
 * This repeats until a local job end or socket request event arrives, after which focus and the
 * hollow are cleared.
 */
using common;
using Newtonsoft.Json;
using proto_structs;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FTEStepBuildingFinish : FTEStepBase {

    /// <summary>
    /// Set only by OnEvent; this step does not use the base waited-id list.
    /// </summary>
    private bool _eventRecved = false;

    public FTEStepBuildingFinish() :
        base()
    { }

    public override IEnumerator Exec()
    {
        SingleInstanceComponent<FTEMask>.Get().SetMask(false);
        bool showHellow = false;
        while (!_eventRecved) {
            var btnBuildDialogFree 		= SingleInstanceComponent<FTEMask>.Get().GetTrigger("BuildingDialogFreeButton");
            var btnBuildDialogSpeedUp 	= SingleInstanceComponent<FTEMask>.Get().GetTrigger("BuildingDialogSpeedUpButton");
			var btnInstantDialogInstant = SingleInstanceComponent<FTEMask>.Get().GetTrigger("InstantDialogInstantButton");
			var btnInstantDialogFree 		= SingleInstanceComponent<FTEMask>.Get().GetTrigger("InstantDialogFreeButton");
            var triggers = new List<FTETrigger>() {
				btnInstantDialogFree,
				btnInstantDialogInstant,
                btnBuildDialogFree,
                btnBuildDialogSpeedUp,
            };

            foreach (var t in triggers) {
                if (t != null && t.gameObject.activeSelf) {
                    SingleInstanceComponent<FTEMask>.Get().FocusTrigger(t, true);
                    // The hollow is placed once, at the first button found; later frames may move
                    // focus to another button but leave the hollow where it is.
                    if (!showHellow) {
                        Vector3 screenPos = App.GUIMgr.currentCamera.cachedCamera.WorldToScreenPoint(t.transform.position) + new Vector3(-90, 0);
                        SingleInstanceComponent<FTEMask>.Get().SetHollowPos(screenPos, .2f);
                        showHellow = true;
                    }
                    // Only the first active trigger in list order is focused in each frame.
                    break;
                }
            }

            yield return null;
        }
		
        SingleInstanceComponent<FTEMask>.Get().FocusTrigger(null, true);
		SingleInstanceComponent<FTEMask>.Get().HideHollow();
    }

    public override void OnEvent (EventId eventId, object param)
    {
        if (eventId == EventId.FteJobLocalEnd || eventId == EventId.SocketRequest) {
            _eventRecved = true;
        }
    }

}
