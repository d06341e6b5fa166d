/*
 * City info view contract: menu template and object, sub-view loading coroutine, post-open
 * callback.
 */
using System;
using System.Collections;
using UnityEngine;

public interface ICityInfoView
{
    UnityEngine.Object GetMenuItemTemplate();
    GameObject GetMenuGo();
    IEnumerator LoadSubBuildingInfoViewCor();
    void AfterOpening(GUIAnchor cityMenuAnchor, int menuCount);
}
