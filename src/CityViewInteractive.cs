/*
 * Turns screen taps in the city into scene events and moves the camera to building slots. A click
 * gesture fed by an InputWrapper calls OnClick, which raycasts into the scene. Each hit goes first
 * to the BuildingManager, then to the parade trigger, and last to a generic SceneClick event.
 * CityView calls LateUpdate each frame, and the gesture is handled only there.
 */
using UnityEngine;
public class CityViewInteractive {
    private Camera CityCamera;
    private BuildingManager buildingManager;

    //手势相关
    private InputWrapper _input;
    private InputKit.ClickGesture _clickGesture;

    private bool _gestureEnabled = true;
    /// <summary>
    /// 是否开启当前场景的手势
    /// </summary>
    public bool GestureEnabled
    {
        // Write-only. Setting it false stops gesture handling for this instance even when gestures
        // are enabled app-wide.
        set
        {
            _gestureEnabled = value;
        }
    }

    public CityViewInteractive(Camera camera, BuildingManager buildingmanager) {
        this.CityCamera = camera;
        this.buildingManager = buildingmanager;
        this.InitInteractive();
    }

    private void InitInteractive() {
        this._input = new InputWrapper();
        this._clickGesture = new InputKit.ClickGesture(_input);
        this._clickGesture.ClickHandler = new InputKit.ClickGesture.OnClick(OnClick);
    }

    public void LateUpdate() {
        if (AppEnv.SceneGestureEnabled && _gestureEnabled)
        {
            // Both the app-wide and the local switch must be on. Begin and End wrap the gesture
            // update so it reads one frame of input.
            this._input.Begin();
            this._clickGesture.Update();
            this._input.End();
        }
    }

    void OnClick(Vector2 screenPos) {
        // sampling.
        string[] operations = new string[] { 
            string.Format("{0},{1},city", (int)screenPos.x, (int)screenPos.y)
        };
        App.StatisticsMgr.AddOperationSample(operations);

        Ray ray = this.CityCamera.ScreenPointToRay(screenPos);
        // RaycastAll returns every collider along the ray, not only the nearest.
        RaycastHit[] hits = Physics.RaycastAll(ray);

        #region 给外交大厅新手引导使用
        // The BuildingManager can consume the click by returning false, which stops the parade and
        // SceneClick events. Without a manager, the check is skipped.
        if (this.buildingManager != null && !this.buildingManager.OnSceneClick(hits))
        {
            return;
        }
        #endregion

        foreach (RaycastHit hit in hits) {
            if (hit.collider.gameObject.name == "ParadeUITrigger" && App.EventMgr != null) {
                App.EventMgr.Post(EventId.TriggerParadeUI, null);
                return;
            }
        }
        // Reached only when nothing consumed the click and no parade trigger was hit.
        App.EventMgr.Post(EventId.SceneClick, SceneClickType.None);
    }

    /// <summary>
    /// 手动点击建筑物后移动视角查看使用
    /// </summary>
    private Vector3 LookAt(CityBuildingSlot buildingSlot) {
        // The slot's local position is the default. A child named "anchor" on the placed building
        // replaces it with that anchor's world position.
        Vector3 targetPos = buildingSlot.transform.localPosition;
        Transform anchor = null;
        if(buildingSlot.building != null)
            anchor = buildingSlot.building.transform.Find("anchor");
        if(anchor != null) {
            targetPos = anchor.position;
        }

        SceneCameraMgr scm = SceneCameraMgr.Current;
        Vector3 forward = scm.camera.transform.localPosition;
        // Passes the camera's current local height, so the focus keeps the current zoom.
        Vector3 pos = scm.LookAt(targetPos, MapView.MapInfoHighlightPos, forward.y);
        return pos;
    }

    /// <summary>
    /// 移动到目标点
    /// </summary>
    public void TweenCameraTo(Vector3 newpos, float duration = 0.2f) {
        var scm = SceneCameraMgr.Current;
        // The start point is taken once, when the call is made. The tween value runs from 0 to 1,
        // so at 0.5 the camera is halfway between the start and newpos.
        var prePos = scm.camera.transform.localPosition;

        GoTweenConfig config = new GoTweenConfig();
        var floatProperty = new FloatCallbackTweenProterty(0.0f, 1.0f,
            obj => {
                scm.MoveCameraTo(Vector3.Lerp(prePos, newpos, obj));
            }, false);
        config.addTweenProperty(floatProperty);
        // SceneDragEnd is posted after the tween, so listeners react as if the user had finished a
        // drag.
        config.onCompleteHandler = (AbstractGoTween obj) => {
            App.EventMgr.Post(EventId.SceneDragEnd, null);
        };
        Go.to(this.CityCamera.transform, duration, config);
    }

    /// <summary>
    /// 聚焦到槽位
    /// </summary>
    public void FocusToSlot(uint slotId)
    {
        // A focus request moves the camera over 0.2 seconds. This needs a slot to exist for the
        // id.
        CityBuildingSlot buildingSlot = this.buildingManager.GetSlot((int)slotId);

        Vector3 pos = this.LookAt(buildingSlot);

        this.TweenCameraTo(pos, 0.2f);
    }

    /// <summary>
    /// 点击某个槽位上的建筑
    /// </summary>
    public void ClickTheSlot(int slotId)
    {
        if (this.buildingManager != null)
        {
            this.buildingManager.ClickTheSlot(slotId);
        }
    }
}
