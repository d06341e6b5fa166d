using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUIMgr : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs keys; within this class only KEY_LAST_POP_TIME is read and written, by the
    /// comment-popup logic.
    /// </summary>
    public const string KEY_CACHE_VERSION = "CacheVersion";
    public const string KEY_LAST_POP_TIME = "LastPopTime";
    public const string KEY_IS_POSITIVE_COMMENT = "IsPositiveComment";
    public const string KEY_HAS_MOVECITY_MIDDLEAREA = "HasMoveCityMiddleArea";
    public const string KEY_FIRST_OUTCITY_CREATED = "FirstOutCityCreated";
    public const string KEY_HAS_LOOKED_FIRST_PVP = "HasLookedFirstPHAS_LOOKED_FIRST_PVP";

    /// <summary>
    /// Payload that OnNguiInput posts as EventId.NGUIEvent: the object that received input, the
    /// handler name NGUI reported and its argument.
    /// </summary>
    public class NGUIEvent
    {
        public GameObject go;
        public string funcName;
        public object obj;
    }

    /// <summary>
    /// Registry entry for a subview, keyed by viewId. prefabName is used both to load the prefab
    /// and to unload it on removal, and mediatorType is added as a component to each instance.
    /// </summary>
    public class GUIViewInfo
    {
        public GUIViewId viewId;
        public string prefabName;
        public Type mediatorType;
        public Type paramType;
    }

    /// <summary>
    /// One open dialog as tracked in _openedDialogs. The template's parent is the mask instance,
    /// and CloseDialogCo destroys that parent to remove the whole dialog.
    /// </summary>
    public class GUIDialogItem
    {
        public GUIDialogId dialogId;
        public GUIDialogTemplate template;          // dialog template prefab
        public GUIDialog dialog;                    // dialog prefab
        public IMediator mediator;                  // dialog mediator script
        public IEnumerator afterClosing;            // callback after closed
    }

    /// <summary>
    /// How OpenDialog and CloseDialog behave while another dialog animation holds AnimLock.
    /// Inherited is replaced by the registered option in OpenDialog; CloseDialog acts only on
    /// IfFailIgnore and WaitForAnimLockOnly.
    /// </summary>
    public enum GUIDialogWaitOption
    {
        Inherited = 0,          // from dialog
        IfFailIgnore,           // will ignore if anim lock
        WaitForAnimLockOnly,    // will wait until anim lock released
        WaitForEndOfQueue,      // will wait until complete opening tasks of dialogs previously closed
        WaitUntilAllClosed,     // will wait until all dialogs are closed
    }

    /// <summary>
    /// Static settings for one dialog id. When both upperToaster and topOfAll are set, upperToaster
    /// wins in every sorting and list decision in OpenDialogCo and CloseDialogCo.
    /// </summary>
    public class GUIDialogInfo
    {
        public GUIDialogId dialogId;
        public GUIDialogTemplateId templateId;
        public string prefabName;
        public Type mediatorType;
        public Type paramType;
        public bool topOfAll = false;
        public bool upperToaster = false;
        public bool hasCloseButton = true;
        public GUIDialogWaitOption waitOption = GUIDialogWaitOption.IfFailIgnore;
        public bool hasMask = true;
        public bool closeWhenMaskClicked = true;
        public bool closeOnAndroidEscape = true;
    }

    public class GUIDialogTemplateInfo
    {
        public GUIDialogTemplateId templateId;
        public string prefabName;
    }

    /// <summary>
    /// Queued form of the OpenDialog arguments, held in one of the three open queues until
    /// TryToReleaseAnimLockCo dequeues it.
    /// </summary>
    public class GUIDialogOpenRequest
    {
        public GUIDialogId dialogId;
        public object param;
        public IEnumerator beforeOpening;
        public IEnumerator afterClosing;
        public GUIDialogWaitOption waitOption;
    }

    /// <summary>
    /// Queued or immediate close of one dialog id; afterClosed runs at the very end of
    /// CloseDialogCo, after afterClosing and the prefab unloads.
    /// </summary>
    public class GUIDialogCloseRequest
    {
        public GUIDialogId dialogId;
        public Action afterClosed;
        /// <summary>
        /// ignoreCloseCallback skips the dialog's afterClosing, playAnim false closes without
        /// the closing animation, and releaseAnimLock false leaves the anim lock to the caller.
        /// </summary>
        public bool ignoreCloseCallback = false;
        public bool playAnim = true;
        public bool releaseAnimLock = true;
        public GUIDialogWaitOption waitOption = GUIDialogWaitOption.IfFailIgnore;
    }

    /// <summary>
    /// Also switched off through MouseEnabled to stop all NGUI input, and used by AdaptCustomCursor
    /// to map the mouse into world space.
    /// </summary>
    public UICamera currentCamera;                  // camera to raycast the events of ngui
    [HideInInspector]
    public static bool kEnablePrintClickUiName = false;

	/// <summary>
	/// Called when [ngui input].
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="funcName">Func name.</param>
	/// <param name="obj">Object.</param>
    private void OnNguiInput(GameObject go, string funcName, object obj)
    {
        // Installed as UICamera.hdlNGUIInput in Awake; each input is wrapped and broadcast, and
        // input that arrives while App.EventMgr is null is dropped.
        if(App.EventMgr != null)
        {
            var nguiEvent = new NGUIEvent();
            nguiEvent.go = go;
            nguiEvent.funcName = funcName;
            nguiEvent.obj = obj;
            App.EventMgr.Post(EventId.NGUIEvent, nguiEvent);
        }
    }

    public void RegisterView(GUIViewInfo viewInfo)
    {
        // Dictionary.Add throws on a duplicate viewId, and AddSubviewCoroutineImp and RmvSubviewCo
        // index this map, so each view must be registered exactly once before use.
        _registeredViews.Add(viewInfo.viewId, viewInfo);
    }

    /// <summary>
    /// Lets a caller yield until the subview is attached; AddSubview runs the same work detached
    /// through App.TaskMgr.
    /// </summary>
    public IEnumerator AddSubviewCoroutine(GUIView parent, GameObject parentObj, GUIViewId viewId, Vector3 localPos, Action<GUIView> afterAdd, params object[] args)
    {
        yield return AddSubviewCoroutineImp(parent, parentObj, viewId, localPos, afterAdd, args);
    }

    public void AddSubview(GUIView parent, GameObject parentObj, GUIViewId viewId, Vector3 localPos, Action<GUIView> afterAdd, params object[] args)
    {
        App.TaskMgr.Exec(AddSubviewCoroutineImp(parent, parentObj, viewId, localPos, afterAdd, args));
    }

    private void RmvSubview(GUIView parent, GUIView childView, Action<GUIViewId> afterRemove)
    {
        App.TaskMgr.Exec(RmvSubviewCo(parent, childView, afterRemove));
    }

    /// <summary>
    /// Removes one child view in order: BeforeRemove, detach from parent, remove every mediator
    /// found under it (inactive objects included), destroy the object immediately, unload its
    /// prefab, then call afterRemove with its id.
    /// </summary>
    private IEnumerator RmvSubviewCo(GUIView parent, GUIView childView, Action<GUIViewId> afterRemove)
    {
        if (parent == null || childView == null)
        {
            yield break;
        }

        yield return childView.BeforeRemove();

        // Checked again because BeforeRemove may span frames, during which either object can be
        // destroyed; Unity's == reports destroyed objects as null.
        if (parent == null || childView == null)
        {
            yield break;
        }
        
        parent.RmSubView(childView);

        var viewMediators = childView.GetComponentsInChildren<IMediator>(true);
        foreach(var viewMediator in viewMediators)
        {
            App.Game.RemoveMediator((viewMediator as MonoBehaviour).gameObject);
        }

        // Read before the object is destroyed; throws KeyNotFoundException if the view's id was
        // never registered.
        var viewInfo = _registeredViews[childView.viewId];
        NGUITools.DestroyImmediate(childView.gameObject);
        App.ResMgr.Unload(viewInfo.prefabName, typeof(GameObject));

        if(afterRemove != null)
        {
            afterRemove(childView.viewId);
        }
    }

    public void RmvSubview(GUIView parent, GUIViewId childId, Action<GUIViewId> afterRemove = null)
    {
        // Removes only the first child with that id; nothing happens when no child matches.
        var child = parent.ChildrenViews.Find(c => c.viewId == childId);
        if(child != null)
        {
            RmvSubview(parent, child, afterRemove);
        }
    }

    public void RmvAllSubviews(GUIView parent, bool recursively = false)
    {
        // Works on a copy so that removals changing ChildrenViews cannot disturb this loop; each
        // removal runs as its own detached task.
        var childrenViews = parent.ChildrenViews.ToArray();
        foreach(var child in childrenViews)
        {
            RmvSubview(parent, child, null);
        }
    }

    public IEnumerator RmvAllSubviewsCoroutine(GUIView parent)
    {
        // Collects one removal coroutine per child into a MultiTask and yields until task.Exec()
        // completes.
        var task = new MultiTask();

        foreach(var child in parent.ChildrenViews)
        {
            task.AddSubTask(RmvSubviewCo(parent, child, null));
        }

        yield return task.Exec();
    }

    public void RmAllMediators()
    {
        // Calls OnRemove on every IMediator below this object, inactive ones included; the objects
        // themselves are left in place.
        var mediators = gameObject.GetComponentsInChildren<IMediator>(true);
        foreach (var mediator in mediators)
        {
            mediator.OnRemove();
        }
    }

    #region Dialog

    public GUIDialogInfo QueryDialogInfo(GUIDialogId dialogId)
    {
        // TryGetValue leaves info null for an unregistered id, and the assert reports that case.
        GUIDialogInfo info = null;
        _registeredDialogs.TryGetValue(dialogId, out info);
        Utils.AssertNotNull(info);

        return info;
    }

    public MainChrome MainChrome
    {
        get
        {
            // The as-cast yields null whenever the current chrome is missing or of another Chrome
            // type, so callers such as IsCityInfoOpen need a MainChrome loaded.
            return chrome as MainChrome;
        }
    }

    public List<GUIDialogItem> GetDialogs()
    {
        // Returns the internal list itself, not a copy, so callers see later opens and closes and
        // any change they make alters dialog tracking.
        return _openedDialogs;
    }

    public GUIDialogItem GetCurrentDialog()
    {
        // Dialogs are appended on open, so the last entry is the most recently opened dialog.
        if(_openedDialogs.Count > 0)
        {
            return _openedDialogs[_openedDialogs.Count - 1];
        }
        return null;
    }

    public GUIDialogItem GetDialog(GUIDialogId dialogId)
    {
        var dialog = _openedDialogs.Find(d => d.dialogId == dialogId);
        return dialog;
    }

    public bool IsAnyDialogShowing()
    {
        if(_openedDialogs.Count > 0)
        {
            return true;
        }
        
        return false;
    }

    public void RegisterDialogTemplate(GUIDialogTemplateInfo template)
    {
        _registeredTemplate.Add(template.templateId, template);
    }

    public void RegisterDialog(GUIDialogInfo dialog)
    {
        _registeredDialogs.Add(dialog.dialogId, dialog);
    }

    
    /// <summary>
    /// Resolves the wait option, then either starts OpenDialogCo at once under AnimLock or files
    /// the request in a queue. TryToReleaseAnimLockCo drains close requests first, then
    /// _firstlyOpenRequestsQueue, _openRequestsQueue and _waitForAllClosedRequestsQueue. Example:
    /// while a dialog is animating, a WaitForEndOfQueue request goes to _openRequestsQueue and
    /// starts only after any queued closes and WaitForAnimLockOnly opens have run.
    /// </summary>
    public void OpenDialog(GUIDialogId dialogId, object param = null, IEnumerator beforeOpening = null, IEnumerator afterClosing = null, GUIDialogWaitOption waitOption = GUIDialogWaitOption.Inherited)
    {
        // With payments closed, the Payment dialog is replaced by a Confirmation carrying the
        // payment-closed text.
        if (AppEnv.ClosePayment && dialogId == GUIDialogId.Payment)
        {
            App.GUIMgr.OpenDialog(GUIDialogId.Confirmation, DI18n.T("popup.payment_closed"), null, null, GUIMgr.GUIDialogWaitOption.Inherited);
            return;
        }

        if (waitOption == GUIDialogWaitOption.Inherited)
        {
            // Indexes the registry directly, so an unregistered dialogId throws here.
            waitOption = _registeredDialogs[dialogId].waitOption;
        }

        var request = new GUIDialogOpenRequest();
        request.dialogId = dialogId;
        request.param = param;
        request.beforeOpening = beforeOpening;
        request.afterClosing = afterClosing;
        request.waitOption = waitOption;

        switch(waitOption)
        {
            case GUIDialogWaitOption.IfFailIgnore:
            {
                // Starts only when nothing is animating or waiting at all; otherwise the request
                // is discarded without being queued.
                if(!AnimLock 
                    && _closeRequestsQueue.Count == 0
                    && _firstlyOpenRequestsQueue.Count == 0 
                    && _openRequestsQueue.Count == 0 
                    && _waitForAllClosedRequestsQueue.Count == 0)
                {
                    AnimLock = true;
                    App.TaskMgr.Exec(OpenDialogCo(dialogId, param, beforeOpening, afterClosing));
                }
            }
            break;

            case GUIDialogWaitOption.WaitForAnimLockOnly:
            {   
                // Ignores the open and wait-all queues, so this request can start, or be queued,
                // ahead of them.
                if(!AnimLock 
                    && _closeRequestsQueue.Count == 0
                    && _firstlyOpenRequestsQueue.Count == 0)
                {
                    AnimLock = true;
            
                    App.TaskMgr.Exec(OpenDialogCo(dialogId, param, beforeOpening, afterClosing));
                }
                else
                {
                    _firstlyOpenRequestsQueue.Enqueue(request);
                }
            }
            break;

            case GUIDialogWaitOption.WaitForEndOfQueue:
            {  
                if(!AnimLock 
                    && _closeRequestsQueue.Count == 0
                    && _firstlyOpenRequestsQueue.Count == 0
                    && _openRequestsQueue.Count == 0)
                {
                    AnimLock = true;
                    App.TaskMgr.Exec(OpenDialogCo(dialogId, param, beforeOpening, afterClosing));
                }
                else
                {
                    _openRequestsQueue.Enqueue(request);
                }
            }
            break;

            case GUIDialogWaitOption.WaitUntilAllClosed:
            {
                // Starts under the same conditions as IfFailIgnore; otherwise it waits in the
                // queue that TryToReleaseAnimLockCo drains last.
                if(!AnimLock 
                    && _closeRequestsQueue.Count == 0
                    && _firstlyOpenRequestsQueue.Count == 0
                    && _openRequestsQueue.Count == 0 
                    && _waitForAllClosedRequestsQueue.Count == 0)
                {
                    AnimLock = true;
                    App.TaskMgr.Exec(OpenDialogCo(dialogId, param, beforeOpening, afterClosing));
                }
                else
                {
                    _waitForAllClosedRequestsQueue.Enqueue(request);
                }
            }
            break;

            default:
            {
                // Reached when the registered option is itself Inherited, so the dialog is not
                // opened.
                DebugLogger.LogError("Wait option must be specified when open dialog, " + dialogId, DebuggerType.Common);
            }
            break;
        }
    }

    public void CloseDialog(GUIDialogId dialogId, Action afterClosed = null, GUIDialogWaitOption option = GUIDialogWaitOption.IfFailIgnore)
    {
        // Wraps the arguments in a request with the default playAnim, releaseAnimLock and
        // ignoreCloseCallback values.
        var request = new GUIDialogCloseRequest();
        request.dialogId = dialogId;
        request.afterClosed = afterClosed;
        request.waitOption = option;
        CloseDialog(request);
    }

    public void CloseDialog(GUIDialogCloseRequest request)
    {
        // While locked, only WaitForAnimLockOnly queues the close; any other option leaves it
        // unrun.
        if(AnimLock)
        {
            if(request.waitOption == GUIDialogWaitOption.IfFailIgnore)
            {
                return;
            }
            else if(request.waitOption == GUIDialogWaitOption.WaitForAnimLockOnly)
            {
                _closeRequestsQueue.Enqueue(request);
            }
        }
        else
        {
            // Taking the lock here makes CloseDialogCo responsible for releasing or passing it on.
            AnimLock = true;
            App.TaskMgr.Exec(CloseDialogCo(request));
        }
    }

    private void CloseCurrentDialog(GUIDialogWaitOption waitOption = GUIDialogWaitOption.IfFailIgnore, Action afterClose = null)
    {
        // Closes the topmost dialog through its own CloseSelf; used by the mask click handler.
        var item = GetCurrentDialog();
        if(item == null)
        {
            return;
        }

        item.dialog.CloseSelf(waitOption, afterClose);
    }

    public void CloseAllDialogs(Action onComplete = null)
    {
        // Returns without calling onComplete when a dialog animation already holds the lock.
        if(AnimLock)
        {
            return;
        }
        AnimLock = true;

        var task = new MultiTask();
        // CloseDialogCo bodies do not run until the MultiTask steps them, so _openedDialogs is
        // only read while this loop builds requests.
        for(int index = 0; index < _openedDialogs.Count; index++)
        {
            var request = new GUIDialogCloseRequest();
            request.dialogId = _openedDialogs[index].dialogId;
            request.waitOption = GUIDialogWaitOption.WaitForAnimLockOnly;
            // Closes skip their animation and keep the lock, so no single close drains the queues
            // while the others are still running.
            request.playAnim = false;
            request.releaseAnimLock = false;
            task.AddSubTask(CloseDialogCo(request));
        }

        // After every close finishes, the lock is released once; onComplete runs right after that
        // release is started, which may be before queued requests it triggers have finished.
        App.TaskMgr.Exec(task.Exec(), () =>
        {
            TryToReleaseAnimLock();
            if(onComplete != null)
            {
                onComplete();
            }
        });
    }

    #endregion Dialog

	/// <summary>
	/// Coroutines the wrapper.
	/// </summary>
	/// <returns>The wrapper.</returns>
	/// <param name="doSomething">Do something.</param>
	private IEnumerator CoroutineWrapper(Action doSomething)
	{
		// The iterator body is lazy, so the action runs only when the coroutine is first stepped,
		// here when a dialog's afterClosing is run on close.
		if (doSomething != null) {
			doSomething ();
		}
		yield break;
	}

	/// <summary>
	/// Opens the confirmation.
	/// </summary>
	/// <param name="message">Message.</param>
	/// <param name="callback">Callback.</param>
	public void OpenConfirmation(string message, Action callback = null)
	{
		// The callback becomes the dialog's afterClosing, so it runs when the confirmation closes,
		// not when a button is pressed.
		OpenDialog(GUIDialogId.Confirmation, message, null, CoroutineWrapper(callback), GUIDialogWaitOption.Inherited);
	}

	public void OpenGoldNotEnough()
	{
		// Confirmation parameter: message text, button label, and the button action.
		var param = new Tupple<string, string, Action>();
		param.Item1 = DI18n.T("popup.gold_not_enough"); 
		param.Item2 = DI18n.T("button.payment");  // 前往充值
		param.Item3 = () => 
		{
			// The close takes AnimLock; the Payment open then finds it held and waits in
			// _firstlyOpenRequestsQueue, starting when the close releases the lock.
			CloseDialog(GUIDialogId.Confirmation, null, GUIDialogWaitOption.IfFailIgnore);
			OpenDialog(GUIDialogId.Payment, null, null, null, GUIDialogWaitOption.WaitForAnimLockOnly);
		};
		
		OpenDialog(GUIDialogId.Confirmation, param, null, null, GUIDialogWaitOption.Inherited);
	}

    #region View

    /// <summary>
    /// Loads the registered prefab, attaches an instance under parentObj at localPos, then after
    /// one frame links it to parent, adds and opens its mediator with args, and reports it through
    /// afterAdd. A failed load ends the coroutine without calling afterAdd.
    /// </summary>
    private IEnumerator AddSubviewCoroutineImp(GUIView parent, GameObject parentObj, GUIViewId viewId, Vector3 localPos, Action<GUIView> afterAdd, params object[] args)
    {
        if(parentObj.gameObject == null)
        {
            yield break;
        }

        // Throws KeyNotFoundException when viewId was never registered.
        var viewInfo = _registeredViews[viewId];

        var viewLoader = new GoLoader(viewInfo.prefabName);
        yield return viewLoader.Load();
        if(viewLoader.state != GoLoader.State.LoadSuccess)
        {
            yield break;
        }

        var viewGo = GameObject.Instantiate(viewLoader.go) as GameObject;
        Utils.AddChildAndReset(parentObj.gameObject, viewGo);
        NGUITools.MarkParentAsChanged(viewGo);
        viewGo.transform.localPosition = localPos;

        // One frame passes between attaching the instance and reading its GUIView and adding the
        // mediator.
        yield return null;

        var child = viewGo.GetComponent<GUIView>();
        child.viewId = viewId;
        parent.AddSubView(child);

        // OnRegister must run before OnOpen receives the args.
        var mediator = viewGo.AddComponent(viewInfo.mediatorType as Type) as IMediator;
        mediator.OnRegister();
        mediator.OnOpen(args);

        if(afterAdd != null)
        {
            afterAdd(child);
        }
    }

    #endregion View

    #region Dialog

    //The frequency of the request from multiple dialog opening should not be more than 
    //the frequency of the open/close process of the single dialog from tween.

	public int CurrentSortingOrder()
    {
		// Normal dialogs stack in steps of 100 above 1000, counting every open dialog including
		// top and upper-toaster ones. Example: with one dialog open this gives (1+1)*100+1000 =
		// 1200, so the next mask gets 1290 and its template 1295; once it is recorded the count is
		// 2 and the dialog itself gets 1300.
		return (_openedDialogs.Count + 1) * 100 + 1000;
    }

    public int CurrentTopSortingOrder()
    {
        // Top-of-all dialogs count only _topOpenedDialogs and start at 5500, above the scene
        // switcher panel at 5000. Example: the first gets mask 5590, template 5595 and, after
        // being recorded, dialog 5700.
        return (_topOpenedDialogs.Count + 1) * 100 + 5500;
    }

    public int CurrentUpperOfToasterOrder()
    {
        // Upper-toaster dialogs start at 6100, above the toaster panels at 6000 and below screen
        // loading at 8000. Example: the first gets mask and template 6190 and, after being
        // recorded, dialog 6300.
        return (_upperToasterOpenedDialogs.Count + 1) * 100 + 6100;
    }

    /// <summary>
    /// Registries filled by the Register methods; Add throws on duplicate ids.
    /// </summary>
    private Dictionary<GUIViewId, GUIViewInfo> _registeredViews = new Dictionary<GUIViewId, GUIViewInfo>();
    private Dictionary<GUIDialogId, GUIDialogInfo> _registeredDialogs = new Dictionary<GUIDialogId, GUIDialogInfo>();
    private Dictionary<GUIDialogTemplateId, GUIDialogTemplateInfo> _registeredTemplate = new Dictionary<GUIDialogTemplateId, GUIDialogTemplateInfo>();

    /// <summary>
    /// _openedDialogs holds every open dialog in open order; the other two hold the upper-toaster
    /// and top-of-all subsets, and an item sits in at most one of them.
    /// </summary>
    private List<GUIDialogItem> _openedDialogs = new List<GUIDialogItem>();
    private List<GUIDialogItem> _topOpenedDialogs = new List<GUIDialogItem>();
    private List<GUIDialogItem> _upperToasterOpenedDialogs = new List<GUIDialogItem>();

    /// <summary>
    /// Pending requests, drained one per release in the order close, firstly-open, open,
    /// wait-for-all-closed.
    /// </summary>
    private Queue<GUIDialogOpenRequest> _openRequestsQueue = new Queue<GUIDialogOpenRequest>();
    private Queue<GUIDialogOpenRequest> _firstlyOpenRequestsQueue = new Queue<GUIDialogOpenRequest>();
    private Queue<GUIDialogOpenRequest> _waitForAllClosedRequestsQueue = new Queue<GUIDialogOpenRequest>();
    private Queue<GUIDialogCloseRequest> _closeRequestsQueue = new Queue<GUIDialogCloseRequest>();

    /// <summary>
    /// Set true by whoever starts an open, close or close-all; cleared only in
    /// TryToReleaseAnimLockCo when every queue is empty.
    /// </summary>
    private bool AnimLock
    {
        get; set;
    }

    private void TryToReleaseAnimLock()
    {
        // Same release step, run detached for callers that are not coroutines.
        App.TaskMgr.Exec(TryToReleaseAnimLockCo());
    }

    /// <summary>
    /// Runs at most one queued request; that request's coroutine ends in this method again, so the
    /// queues drain by chaining. Example: with one close and two open requests queued, the close
    /// runs, then each open in turn, and only then is AnimLock cleared.
    /// </summary>
    private IEnumerator TryToReleaseAnimLockCo()
    {
        if(_closeRequestsQueue.Count > 0)
        {
            var closeRequest = _closeRequestsQueue.Dequeue();
            yield return CloseDialogCo(closeRequest);
        }
        else if(_firstlyOpenRequestsQueue.Count > 0)
        {
            var firstlyOpenRequest = _firstlyOpenRequestsQueue.Dequeue();
            yield return OpenDialogCo(firstlyOpenRequest);
        }
        else if(_openRequestsQueue.Count > 0)
        {
            var openRequest = _openRequestsQueue.Dequeue();
            yield return OpenDialogCo(openRequest);
        }
        else if(_waitForAllClosedRequestsQueue.Count > 0)
        {
            var waitForAllClosedRequest = _waitForAllClosedRequestsQueue.Dequeue();
            yield return OpenDialogCo(waitForAllClosedRequest);
        }
        else
        {
            AnimLock = false;
        }
    }

    private IEnumerator OpenDialogCo(GUIDialogOpenRequest request)
    {
        // Adapter so queued requests reuse the open path.
        yield return OpenDialogCo(request.dialogId, request.param, request.beforeOpening, request.afterClosing);
    }

    /// <summary>
    /// Builds the dialog as mask, then template, then content, records it, adds and opens its
    /// mediator, runs beforeOpening and the opening animation, posts DialogOpened and hands the
    /// lock on. Both load failures destroy the mask and release the lock without recording
    /// anything.
    /// </summary>
    private IEnumerator OpenDialogCo(GUIDialogId dialogId, object param, IEnumerator beforeOpening, IEnumerator afterClosing)
    {
        var dialogInfo = _registeredDialogs[dialogId];
        var templateInfo = _registeredTemplate[dialogInfo.templateId];

        // Loaded once per open; each close unloads "DialogMask" once, keeping loads and unloads
        // paired.
        var maskPrefab =App.ResMgr.LoadSync<GameObject>("DialogMask");
        Utils.Assert(maskPrefab != null, "DialogMask has not loaded");
        var maskGo = GameObject.Instantiate(maskPrefab) as GameObject;

        var maskSortingOrder = 0;
        if(dialogInfo.upperToaster)
        {
            maskSortingOrder = CurrentUpperOfToasterOrder() + 90;
        }
        else if (dialogInfo.topOfAll)
        {
            maskSortingOrder = CurrentTopSortingOrder() + 90;
        }
        else
        {
            maskSortingOrder = CurrentSortingOrder() + 90;
        }
        Utils.MatchSortingOrder(maskSortingOrder, maskGo);
        Utils.AddChildAndReset(uiContainer, maskGo, false);
        
        GUIDialogMask sprMask = maskGo.GetComponentInChildren<GUIDialogMask>();
        if(sprMask != null)
        {
            // With hasMask false only the mask sprite is hidden; the mask object still parents the
            // template.
            sprMask.gameObject.SetActive(dialogInfo.hasMask);
            if(dialogInfo.closeWhenMaskClicked == true)
            {
                // Closes whichever dialog is topmost at click time, through its CloseSelf.
                sprMask.hdlMaskClicked = () =>
                {
                    CloseCurrentDialog();
                };
            }
        }

        var templateLoader = new GoLoader(templateInfo.prefabName);
        yield return templateLoader.Load();
        if(templateLoader.state != GoLoader.State.LoadSuccess)
        {
            DebugLogger.LogError("OpenDialogCo " + dialogId + " load " + templateInfo.prefabName + " " + templateLoader.state, DebuggerType.Common);

            GameObject.Destroy(maskGo);
            yield return TryToReleaseAnimLockCo();
            yield break;
        }

        var dialogLoader = new GoLoader(dialogInfo.prefabName);
        yield return dialogLoader.Load();
        if(dialogLoader.state != GoLoader.State.LoadSuccess)
        {
            DebugLogger.LogError("OpenDialogCo " + dialogId + " load " + dialogInfo.prefabName + " "+ dialogLoader.state, DebuggerType.Common);

            GameObject.Destroy(maskGo);
            yield return TryToReleaseAnimLockCo();
            yield break;
        }
        
        // Both prefabs have loaded by this point, so no partly built dialog is left behind by a
        // failure.
        var templateGo = GameObject.Instantiate(templateLoader.go) as GameObject;
        var template = templateGo.GetComponent<GUIDialogTemplate>();
        var dialogGo = GameObject.Instantiate(dialogLoader.go) as GameObject;
        var dialog = dialogGo.GetComponent<GUIDialog>();

        if(dialogInfo.hasCloseButton == false)
        {
            template.HideCloseButton();
        }

        // The template sits 5 above its mask, except upper-toaster templates, which share the
        // mask's value.
        if(dialogInfo.upperToaster)
        {
            template.SortingOrder = CurrentUpperOfToasterOrder() + 90;
        }
        else if(dialogInfo.topOfAll)
        {
            template.SortingOrder = CurrentTopSortingOrder()    + 95;
        }
        else
        {
            template.SortingOrder = CurrentSortingOrder() + 95;
        }
        // Style, attach hooks and content attachment run in this order, with the template placed
        // under the mask between the two hooks.
        template.UpdateStyle(dialog.style);
        template.BeforeAttachToUITree();

        Utils.AddChildAndReset(maskGo, templateGo, false);
        template.AfterAttachToUITree();

        template.AttachContent(dialogGo);
        dialog.dialogId = dialogId;
        
        var item = new GUIDialogItem();
        item.dialog = dialog;
        item.dialogId = dialogId;
        item.template = template;
        item.afterClosing = afterClosing;
        // Recorded before the dialog's own sorting order is computed, so the count includes it and
        // the content lands 100 above the current mask band.
        _openedDialogs.Add(item);

        if(dialogInfo.upperToaster)
        {
            _upperToasterOpenedDialogs.Add(item);
        }
        else if(dialogInfo.topOfAll)
        {
            _topOpenedDialogs.Add(item);
        }

        var pnl = dialog.GetComponent<UIPanel>();
        if(dialogInfo.upperToaster)
        {
            dialog.SortingOrder = CurrentUpperOfToasterOrder();
        }
        else if(dialogInfo.topOfAll)
        {
            dialog.SortingOrder = CurrentTopSortingOrder();
        }
        else
        {
            dialog.SortingOrder = CurrentSortingOrder();
        }
        

        // mediatorType comes from the registered info; it is stored on the item so the item keeps
        // track of the mediator.
        var mediator = dialogGo.AddComponent(dialogInfo.mediatorType as Type) as IMediator;
        item.mediator = mediator;

        // One frame passes between adding the mediator and calling OnRegister and OnOpen.
        yield return null; 
        
        mediator.OnRegister();
        mediator.OnOpen(param);
        
        if(beforeOpening != null)
        {
            // beforeOpening runs after the mediator has received param and before the opening
            // animation starts.
            yield return beforeOpening;
        }

        yield return template.OpeningAnimation();

        mediator.OnOpened();
        App.EventMgr.Post(EventId.DialogOpened, dialogId);

        // Passes the lock to the next queued request or clears it.
        yield return TryToReleaseAnimLockCo();
    }

    /// <summary>
    /// Tears a dialog down in order: subviews, mediator pre-removal, optional closing animation,
    /// mediator removal, object destruction, list cleanup, afterClosing, DialogClosed event, prefab
    /// unloads, lock release, afterClosed, unused asset unload.
    /// </summary>
    private IEnumerator CloseDialogCo(GUIDialogCloseRequest request)
    {
        var item = GetDialog(request.dialogId);
        // A dialog that is not open still goes through the release, so the lock taken by the
        // caller is cleared or passed on, unless the caller keeps it.
        if(item == null)
        {
            if(request.releaseAnimLock)
            {
                yield return TryToReleaseAnimLockCo();
            }
            yield break;
        }

        // Subviews are removed one after another on a copy, each awaited, before the dialog's own
        // mediator is removed.
        var childrenViews = item.dialog.ChildrenViews.ToArray();
        for(int index = 0; index < childrenViews.Length; index++)
        {
            var view = childrenViews[index];
            yield return RmvSubviewCo(item.dialog, view, null);
        }

        App.Game.BeforeRemoveMediator(item.dialog.gameObject);

        if (request.playAnim)
        {
            yield return item.template.ClosingAnimation();
        }

        App.Game.RemoveMediator(item.dialog.gameObject);

        // The template's parent is the mask instance made in OpenDialogCo, so this removes mask,
        // template and content together.
        NGUITools.Destroy(item.template.transform.parent.gameObject);

        // Looked up by id again; with two open dialogs sharing an id, this and GetDialog both
        // return the first one.
        var itemToClosed = _openedDialogs.Find(di => di.dialogId == request.dialogId);

        if(_upperToasterOpenedDialogs.Contains(itemToClosed))
        {
            _upperToasterOpenedDialogs.Remove(itemToClosed);
        }
        else if(_topOpenedDialogs.Contains(itemToClosed))
        {
            _topOpenedDialogs.Remove(itemToClosed);
        }

        _openedDialogs.Remove(itemToClosed);

        // Runs while AnimLock is still held, so any OpenDialog issued from here with IfFailIgnore
        // is dropped and other options are queued.
        if(!request.ignoreCloseCallback && item.afterClosing != null)
        {
            yield return item.afterClosing;
        }
        App.EventMgr.Post(EventId.DialogClosed, item.dialogId);
        // Indexes the registries directly, so the dialog and its template must still be
        // registered.
        var dialogInfo = _registeredDialogs[request.dialogId];
        var templateInfo = _registeredTemplate[dialogInfo.templateId];

        App.ResMgr.Unload(templateInfo.prefabName, typeof(GameObject));
        App.ResMgr.Unload(dialogInfo.prefabName, typeof(GameObject));
        App.ResMgr.Unload("DialogMask", typeof(GameObject));

        // When this close releases the lock, queued requests are chained before afterClosed runs,
        // so afterClosed fires only after that whole chain has finished.
        if(request.releaseAnimLock)
        {
            yield return TryToReleaseAnimLockCo();
        }
        
        if(request.afterClosed != null)
        {
            request.afterClosed();
        }

        // Run on every close, after afterClosed.
        Resources.UnloadUnusedAssets();
    }

    #endregion Dialog

    /// <summary>
    /// Set by SwitchChromeCoroutine to the loaded chrome instance.
    /// </summary>
    [HideInInspector]
    public Chrome chrome;

    public UIRoot uiroot;
    public Font defaultFont;
    public UIButton hideAllUIButton;
    public GameObject uiContainer;
    public GameObject screenLoading;
    public GameObject sceneSwitcher;
    public GameObject toaster;
    public GameObject toasterBlockedMask;
    public GameObject toasterReword;
    public GameObject toasterRewordBlockedMask;
    public Vector2 ScreenSize
    {
        get
        {
            // Logical UI size at the UIRoot's active height. Example: a 1920x1080 screen with
            // activeHeight 640 has aspect 1.777…, giving about (1137.8, 640).
            var pix = NGUITools.screenSize;
            var ap = pix.x/pix.y;
            var n = uiroot.activeHeight;
            return new Vector2(n * ap, n);
        }
    }

    public Vector2 ScreenPixelSize
    {
        get
        {
            return new Vector2(Screen.width, Screen.height);
        }
    }

    public Vector2 LogicPosToPixelPos(Vector2 logicPos)
    {
        // Scales each axis from logical to pixel units. Example: with the sizes above, logical
        // (568.9, 320) maps to about (960, 540).
        var y = logicPos.y / ScreenSize.y * ScreenPixelSize.y;
        var x = logicPos.x / ScreenSize.x * ScreenPixelSize.x;
        return new Vector2(x,y);
    }

    private void AdaptContainer()
    {
        // Run every Update: puts the container's origin at the top-left corner of the logical
        // screen, keeping its z, and sizes its GUIAnchor to the full screen; the anchor is added
        // on the first call.
        var screenSize = ScreenSize;
        uiContainer.transform.localPosition = new Vector3(-screenSize.x / 2, screenSize.y / 2, uiContainer.transform.localPosition.z);
        var screenAnchor = uiContainer.GetOrAddComponent<GUIAnchor>();
        screenAnchor.Size = screenSize;
    }


    #region Chrome

    public void SwitchChrome(Chrome.ChromeType chromeType, Action onCompleted, bool preload = false)
    {
        // The coroutine runs detached, and onCompleted is passed to App.TaskMgr with it.
        App.TaskMgr.Exec(SwitchChromeCoroutine(chromeType, preload), onCompleted);
        
    }

    public void ContinueLoadChrome()
    {
        // Releases the wait loop at the end of SwitchChromeCoroutine, which polls this flag once
        // per frame.
        _preload = false;
    }
    
    private bool _preload;
    /// <summary>
    /// Returns at once if the requested type is already loaded. Otherwise the old chrome's prefab
    /// is unloaded and its object destroyed before the new one loads, then the new chrome is sized,
    /// placed under uiContainer, initialized and announced with MainChromeLoaded, and opened once
    /// _preload is false.
    /// </summary>
    private IEnumerator SwitchChromeCoroutine(Chrome.ChromeType chromeType, bool preload)
    {
        _preload = preload;
        if (chrome != null && chrome.type == chromeType)
        {
            yield break;
        }

        if (chrome != null)
        {
            var oldPrefabName = Chrome.GetPrefabName(chrome.type);
            App.ResMgr.Unload(oldPrefabName, typeof(GameObject));
            App.Game.RemoveMediatorAndDestroy(chrome.gameObject);
        }

        var chromeLoader = new GoLoader(Chrome.GetPrefabName(chromeType));
        yield return chromeLoader.Load();
        if (chromeLoader.state != GoLoader.State.LoadSuccess)
        {
            yield break;
        }

        var chromeGo = GameObject.Instantiate(chromeLoader.go) as GameObject;
        chrome = chromeGo.GetComponent<Chrome>();

        // Copies the size that AdaptContainer gives the container's GUIAnchor, so at least one
        // Update must have run before a chrome loads.
        chrome.GetLayoutFromGUIView().Size = uiContainer.GetComponent<GUIAnchor>().Size;
        // Order 0 keeps the chrome below every dialog band, which starts at 1000.
        chrome.SortingOrder = 0;
        Utils.AddChildAndReset(uiContainer, chromeGo);

        var mediator = chromeGo.AddComponent(Chrome.GetMediatorType(chromeType)) as IMediator;

        // One frame passes between adding the mediator and initializing the chrome and its menus.
        yield return null;

        chrome.InitChrome();
        chrome.InitMenus();

        mediator.OnRegister();
        mediator.OnOpen(null);

        App.EventMgr.Post(EventId.MainChromeLoaded, null);
        while (_preload)
        {
            yield return null;
        }

        yield return chrome.Open();
    }

    public bool IsCityInfoOpen()
    {
        var scene = MainChrome;
        // True while the city info menu is open or opening, unless it has begun closing; needs a
        // MainChrome.
        return( (scene.cityInfoMenu.Opened || scene.cityInfoMenu.Opening) && !scene.cityInfoMenu.Closing );
    }

    #endregion Chrome

    private void Awake()
    {
        // Routes every NGUI input through OnNguiInput.
        UICamera.hdlNGUIInput = OnNguiInput;
        if (AppEnv.ShowHideAllUIFlag)
        {
            hideAllUIButton.gameObject.SetActive(true);
            // hideUIFlag starts false, so the first click hides uiContainer and the next one shows
            // it again.
            UIEventListener.Get(hideAllUIButton.gameObject).onClick = go =>
            {
                uiContainer.SetActive(hideUIFlag);
                hideUIFlag = !hideUIFlag;
            };
        }
        else
        {
            hideAllUIButton.gameObject.SetActive(false);
        }
    }

    private void Start()
    {
        if (defaultFont != null)
        {
            // Asks the font to put "|" at size 768 into its texture.
            defaultFont.RequestCharactersInTexture("|", 768);
        }
    }

    private void Update()
    {
        // The container is re-fitted every frame, so resolution changes are picked up without any
        // event.
        AdaptContainer();
        if (_bUsingCustomCursor)
        {
            AdaptCustomCursor();
        }
    }

    public bool Is3DTouchEnabled()
    {
        // Always false.
        return false;
    }

    /// <summary>
    /// Remembered so that StopTriggerFTE can stop the running step.
    /// </summary>
    public void SetNowFte(FTETriggerBaseTask step)
    {
        nowTriggerFte = step;
    }

    public void ClearNowFte()
    {
        nowTriggerFte = null;
    }
    
    private FTETriggerBaseTask nowTriggerFte;

    public void CreateFTE(bool isTrigger)
    {
        // Loaded synchronously and placed under uiContainer; DestroyFTE unloads the same prefab.
        var FTEPrefab = App.ResMgr.LoadSync<GameObject>("FTEMask");
        FTEMask = GameObject.Instantiate(FTEPrefab) as GameObject;
        Utils.AddChildAndReset(uiContainer, FTEMask);
        App.EventMgr.Post(EventId.FTEInited, isTrigger);
    }

    public void DestroyFTE()
    {
        if (FTEMask != null)
        {
            GameObject.Destroy(FTEMask);
            App.ResMgr.Unload("FTEMask", typeof(GameObject));
        }
    }
    public void StopTriggerFTE()
    {
        // Does nothing unless SetNowFte has stored a step and ClearNowFte has not cleared it.
        if (nowTriggerFte != null)
        {
            DebugLogger.LogError("StopFTE");
            nowTriggerFte.Stop();
        }
    }

    #region Screen Loading
    
    private GameObject FTEMask;
    private int _screenLoadingCount;
    /// <summary>
    /// Reference count for the loading cover: each show adds one, each hide removes one, and the
    /// cover is visible while the count is above zero. Example: show, show, hide leaves count 1 and
    /// the cover stays up; a second hide brings it to 0 and hides it. A hide at 0 makes it -1,
    /// which the next call resets to 0.
    /// </summary>
    public void ShowScreenLoading(bool show)
    {
        if (_screenLoadingCount < 0)
        {
            _screenLoadingCount = 0;
        }

        var oldCnt = _screenLoadingCount;
        if (show)
        {
            _screenLoadingCount++;
        }
        else
        {
            _screenLoadingCount--;
        }

        if (oldCnt == 0 && _screenLoadingCount > 0)
        {
            screenLoading.gameObject.SetActive(true);
            var loadingPnl = screenLoading.GetComponent<UIPanel>();
            // 8000 places the cover above dialogs, toasters and the scene switcher.
            loadingPnl.sortingOrder = 8000;
            loadingPnl.depth = 8000;
        }
        else if(_screenLoadingCount == 0)
        {
            screenLoading.gameObject.SetActive(false);
        }
    
    }
    #endregion Screen Loading
    
    #region Scene Switcher

    private float mForceThreshold = 0.5f;
    private float mLastForce = 0.0f;

    /// <summary>
    /// Toggled by the hide-all-UI button set up in Awake.
    /// </summary>
    private bool hideUIFlag;

    /// <summary>
    /// Fade time for both fading the scene switcher in and fading it out.
    /// </summary>
    private float _sceneSwitcherDur = 0.6f;
    private SceneSwitcher _currentInstance;
    /// <summary>
    /// True from the start of a show until the switcher has been set up or shown;
    /// HideCurrentSceneSwitcherImmediatelyCo waits on it.
    /// </summary>
    private bool _sceneSwitcherShowing;
    public void HideCurrentSceneSwitcherImmediately()
    {
        App.TaskMgr.Exec(HideCurrentSceneSwitcherImmediatelyCo());
    }

    private IEnumerator HideCurrentSceneSwitcherImmediatelyCo()
    {
        // While a show is still loading, waits frame by frame until the instance exists before
        // ending its animation.
        if (_sceneSwitcherShowing)
        {
            while (_currentInstance == null)
            {
                yield return null;
            }
        }

        _currentInstance.EndAnim();
    }

    public void ShowSceneSwitcher(SceneSwitcher.SceneSwitcherType type, bool fadeIn = true)
    {
        _sceneSwitcherShowing = true;
        App.TaskMgr.Exec(ShowSceneSwitcherCo(type, fadeIn));
    }

    /// <summary>
    /// Loads the switcher through an async callback instead of a coroutine; it is set up without a
    /// fade and without calling Show, and _sceneSwitcherShowing is cleared only in the success
    /// callback.
    /// </summary>
    public void ShowSceneSwitcherWithoutYield(SceneSwitcher.SceneSwitcherType type, bool fadeIn = true)
    {
        using (new GameUtils.PerfTimer("ShowSceneSwitcherWithoutYield"))
        {
            _sceneSwitcherShowing = true;
            sceneSwitcher.gameObject.SetActive(true);
            if (_currentInstance != null)
            {
                var curSwitchPrefabName = SceneSwitcher.GetPrefabNameByType(_currentInstance.SwitcherType);
                App.ResMgr.Unload(curSwitchPrefabName, typeof(GameObject));
            }

            if (SceneTransitionManager.Instance != null)
            {
                SceneTransitionManager.Instance.SetInfo(string.Empty);
            }

            // The previous instance's prefab has been unloaded above; the new one is placed
            // alongside it under sceneSwitcher.
            var prefabName = SceneSwitcher.GetPrefabNameByType(type);
            
            App.ResMgr.LoadAsync<GameObject>(this, prefabName, obj =>
            {
                if (SceneTransitionManager.Instance != null)
                {
                    SceneTransitionManager.Instance.Remove();
                }
                
                var switcherPnl = sceneSwitcher.GetComponent<UIPanel>();
                // 5000 places the switcher above normal dialogs and below top-of-all dialogs at
                // 5500.
                switcherPnl.sortingOrder = 5000;

                var switcherGo = GameObject.Instantiate(obj) as GameObject;
                Utils.AddChildAndReset(sceneSwitcher, switcherGo);
                var switcher = switcherGo.GetComponent<SceneSwitcher>();
                _currentInstance = switcher;

                switcher.GetComponent<GUIAnchor>().SetDirty();

                switcher.Init();
                _sceneSwitcherShowing = false;
            }, error =>
            {
                DebugLogger.LogError(error);
            });   
        }
    }

    /// <summary>
    /// Activates the switcher root, unloads the previous prefab, loads and sets up the new
    /// switcher, fades it in or sets alpha 1, then yields on Show, which is given HideSwitcherCo
    /// for fading it out. A load failure ends here with _sceneSwitcherShowing still true.
    /// </summary>
    private IEnumerator ShowSceneSwitcherCo(SceneSwitcher.SceneSwitcherType type, bool fadeIn)
    {
        sceneSwitcher.gameObject.SetActive(true);
        if (_currentInstance != null)
        {
            var curSwitchPrefabName = SceneSwitcher.GetPrefabNameByType(_currentInstance.SwitcherType);
            App.ResMgr.Unload(curSwitchPrefabName, typeof(GameObject));
        }

        if (SceneTransitionManager.Instance != null)
        {
            SceneTransitionManager.Instance.SetInfo(string.Empty);
        }
        
        var prefabName = SceneSwitcher.GetPrefabNameByType(type);
        var loader = new GoLoader(prefabName);
        yield return loader.Load();
        if (loader.state != GoLoader.State.LoadSuccess)
        {
            yield break;
        }

        if (SceneTransitionManager.Instance != null)
        {
            SceneTransitionManager.Instance.Remove();
        }
        
        var switcherPnl = sceneSwitcher.GetComponent<UIPanel>();
        switcherPnl.sortingOrder = 5000;
        
        var switcherGo = GameObject.Instantiate(loader.go) as GameObject;
        Utils.AddChildAndReset(sceneSwitcher, switcherGo);
        var switcher = switcherGo.GetComponent<SceneSwitcher>();
        _currentInstance = switcher;
        switcher.GetComponent<GUIAnchor>().SetDirty();
        switcher.Init();
        if (fadeIn)
        {
            yield return new UIPanelAlphaAnimation(switcherPnl, 0, 1, _sceneSwitcherDur).DoAnimation();
        }
        else
        {
            switcherPnl.alpha = 1;
        }
        
        yield return switcher.Show(HideSwitcherCo());
        _sceneSwitcherShowing = false;
    }

    public void HideSwitcher()
    {
        // Hides at once without a fade; posts the same SceneSwitchAnimationDone event as the faded
        // hide.
        sceneSwitcher.gameObject.SetActive(false);
        Utils.DestroyAllChildren(sceneSwitcher);
        App.EventMgr.Post(EventId.SceneSwitchAnimationDone, null);
    }

    private IEnumerator HideSwitcherCo()
    {
        // Fades out, deactivates the root, destroys its children and posts
        // SceneSwitchAnimationDone.
        var switcherPnl = sceneSwitcher.GetComponent<UIPanel>();

        yield return new UIPanelAlphaAnimation(switcherPnl, 1, 0, _sceneSwitcherDur).DoAnimation();
        sceneSwitcher.gameObject.SetActive(false);
        Utils.DestroyAllChildren(sceneSwitcher);
        App.EventMgr.Post(EventId.SceneSwitchAnimationDone, null);
    }

    #endregion Scene Switcher

    #region Toaster

    /// <summary>
    /// Fade time for toaster panels in both pipelines.
    /// </summary>
    private float _toasterDur = 0.1f;

    public void ShowTextToaster(string desc, float duration = -1, bool showImmediately = false, bool hasBubble = true)
    {
        // Wraps plain text in TextToaster info and sends it through the general pipeline.
        var tost = new TextToaster.TextToasterInfo();
        tost.desc = desc;
        tost.showDur = duration;
        tost.hasBubble = hasBubble;
        ShowToaster(tost, showImmediately);
    }

    /// <summary>
    /// Reward-type toasters go to the reward pipeline. Other toasters are dropped if queuing is not
    /// allowed and one is showing; otherwise they are queued by their blocked flag and
    /// ShowToasterCo is started, which returns at once if a toaster is already up, leaving the new
    /// info for HideToasterCo to pick up.
    /// </summary>
    public void ShowToaster(Toaster.ToasterInfo info, bool showImmediately = false, bool queuingAllowed = true)
    {
        if (info.toasterType == Toaster.ToasterType.QuestReward 
            || info.toasterType == Toaster.ToasterType.GainGeneral
            || info.toasterType == Toaster.ToasterType.MailAttachment
            || info.toasterType == Toaster.ToasterType.Effect
            || info.toasterType == Toaster.ToasterType.OnlineGift)
        {
            // Without queuing, a toaster that would have to wait is dropped.
            if (queuingAllowed || !questRewardToasterShow)
            {
                ShowQuestRewardToaster(info);
            }
            return;
        }
        if (!queuingAllowed && _toasterShowing)
        {
            return;
        }

        if (showImmediately)
        {
            // showImmediately empties the matching queue so this info is the next one of its kind;
            // it still waits if another toaster is showing.
            if (info.blocked)
            {
                _blockedInfos.Clear();
                _blockedInfos.Enqueue(info);
            }
            else
            {
                _noneBlockedInfos.Clear();
                _noneBlockedInfos.Enqueue(info);
            }
            App.TaskMgr.Exec(ShowToasterCo(info.blocked, info.toasterType));
            return;                      
        }
        else
        {
            lock (this.toasterLock)
            {
                if (info.blocked)
                {
                    _blockedInfos.Enqueue(info);
                }
                else
                {
                    _noneBlockedInfos.Enqueue(info);
                }
        
                App.TaskMgr.Exec(ShowToasterCo(info.blocked, info.toasterType));
            }           
        }
    }

    public void ShowQuestRewardToaster(Toaster.ToasterInfo info)
    {
        // The flag is set synchronously before the coroutine starts, so later calls in the same
        // frame queue instead of starting a second chain.
        if (questRewardToasterShow)
        {
            questRewardToaster.Enqueue(info);
        }
        else
        {
			questRewardToasterShow = true;
            App.TaskMgr.Exec(ShowQuestToasterCo(info));
        }
    }

    public bool IsShowQuestToaster()
    {
        return questRewardToasterShow;
    }

    /// <summary>
    /// Set when a QuestReward toaster hides and run once, with the comment check, when the reward
    /// queue empties; then cleared.
    /// </summary>
    private System.Action afterQueueEmptied;

	/// <summary>
	/// Shows one reward toaster with its blocking mask and map and city gestures turned off. A
	/// disabled type or failed load skips straight to HideQuestToaster with no instance, so the
	/// queue still advances. Show receives the hide and destroy coroutines to run when it is done.
	/// </summary>
	private IEnumerator ShowQuestToasterCo(Toaster.ToasterInfo info)
	{
        toasterReword.SetActive(true);
        toasterRewordBlockedMask.SetActive(true);
        CityAndMapViewEnabled = false;

        var prefabName = Toaster.GetPrefabNameByType(info.toasterType);
        if (prefabName == null)
        {
            //If this toaster type is disabled, it's prefab name will be null
            yield return HideQuestToaster(null, info);
            yield break;
        }
        var loader = new GoLoader(prefabName);
		yield return loader.Load();
		if (loader.state != GoLoader.State.LoadSuccess)
		{
			yield return HideQuestToaster(null, info);
			yield break;
		}

        var toasterPnl = toasterReword.GetComponent<UIPanel>();
        // 6000 places reward toasters above top-of-all dialogs and below upper-toaster dialogs.
        toasterPnl.sortingOrder = 6000;
        
		var toasterGo = GameObject.Instantiate(loader.go) as GameObject;
        Utils.AddChildAndReset(toasterReword, toasterGo);
		var toasterInstance = toasterGo.GetComponent<Toaster>();

        toasterInstance.GetComponent<GUIAnchor>().SetDirty();
        
        toasterInstance.Init(info);

        yield return new UIPanelAlphaAnimation(toasterPnl, 0, 1, _toasterDur).DoAnimation();
        yield return toasterInstance.Show(HideQuestToaster(toasterGo, info), DestroyQuestToaster(toasterGo));
	}

    private IEnumerator DestroyQuestToaster(GameObject toasterGo)
    {
        // Destroys the instance only; unlike DestroyToasterCo, the prefab is not unloaded here.
        NGUITools.Destroy(toasterGo);
        yield break;
    }

    /// <summary>
    /// Fades out, re-enables gestures, runs the per-type follow-ups, then shows the next queued
    /// reward toaster or, when none remain, clears the busy flag and runs any deferred work. Each
    /// next toaster is yielded on, so the whole chain finishes inside the first hide.
    /// </summary>
    private IEnumerator HideQuestToaster(GameObject toasterInst, Toaster.ToasterInfo info)
    {
        var toasterPnl = toasterReword.GetComponent<UIPanel>();
        yield return new UIPanelAlphaAnimation(toasterPnl, 1, 0, _toasterDur).DoAnimation();
        // Null when the toaster could not be shown.
        if (toasterInst != null)
        {
            toasterInst.SetActive(false);
        }
        toasterReword.gameObject.SetActive(false);
        CityAndMapViewEnabled = true;
        
        // Alliance guidance is checked after every QuestReward toaster, while the unlock check is
        // deferred until the queue empties. Example: three queued QuestReward toasters run the
        // alliance check three times and CheckForLevelUnlockFTE once.
        if(info.toasterType == Toaster.ToasterType.QuestReward)
        {
            App.ProxyMgr.AllianceProxy.checkAllianceGuideWhenLevelup();
        }
        if (info.toasterType == Toaster.ToasterType.QuestReward)
        {
            afterQueueEmptied = FTETriggerCondition.CheckForLevelUnlockFTE;
        }
        if (info.toasterType == Toaster.ToasterType.MailAttachment)
        {
            App.ProxyMgr.CommentProxy.CheckShouldPopGoToCommentDialog();
        }
        if(questRewardToaster.Count > 0)
        {
            var toasterInfo = questRewardToaster.Dequeue();
            yield return ShowQuestToasterCo(toasterInfo);    
        }
        else
        {
            questRewardToasterShow = false;
            if (afterQueueEmptied != null)
            {
                afterQueueEmptied();
                // Reached only if a QuestReward toaster hid during this chain, because
                // afterQueueEmptied is set for no other type.
                CheckPopCommentWhenLevelUp();
                afterQueueEmptied = null;
            }
        }
    }

    /// <summary>
    /// _toasterShowing marks the general pipeline busy; _curInfo is the toaster it is showing.
    /// </summary>
    private bool _toasterShowing;
    private Toaster.ToasterInfo _curInfo;
    private bool questRewardToasterShow = false;
    private Queue<Toaster.ToasterInfo> _blockedInfos = new Queue<Toaster.ToasterInfo>();
    private Queue<Toaster.ToasterInfo> _noneBlockedInfos = new Queue<Toaster.ToasterInfo>();
    private Queue<Toaster.ToasterInfo> questRewardToaster = new Queue<Toaster.ToasterInfo>();
    private object toasterLock = new object();
    /// <summary>
    /// Shows one general toaster dequeued from the queue named by blocked, so that queue must be
    /// non-empty when this starts. It first destroys toasters handed over by DestroyToasterCo,
    /// shows the blocking mask for blocked toasters, loads and initializes the prefab, fades it in
    /// and yields on Show with the hide and destroy coroutines.
    /// </summary>
    private IEnumerator ShowToasterCo(bool blocked, Toaster.ToasterType toasterType)
    {
        if (_toasterShowing == true)
        {
            // When the current toaster is MandAExpire, HideToaster is posted with its type; the
            // new info stays in its queue either way.
            if (_curInfo.toasterType == Toaster.ToasterType.MandAExpire)
            {
                App.EventMgr.Post(EventId.HideToaster, _curInfo.toasterType);
            }
            yield break;
        }
        
        foreach(var oldToaster in deprecatedToasters)
        {
            NGUITools.Destroy(oldToaster);
        }

        lock (toasterLock)
        {
            _toasterShowing = true;
            if (blocked)
            {
                _curInfo = _blockedInfos.Dequeue();
            }
            else
            {
                _curInfo = _noneBlockedInfos.Dequeue();
            }


            toaster.SetActive(true);
            toasterBlockedMask.SetActive(blocked);
            // Blocked toasters turn off map and city gestures; UI input through the camera is not
            // touched.
            CityAndMapViewEnabled = !blocked;

            var prefabName = Toaster.GetPrefabNameByType(_curInfo.toasterType);
            // A disabled type or failed load goes straight to HideToasterCo with no instance, so
            // the next queued toaster still gets its turn.
            if (prefabName == null)
            {
                //If this toaster type is disabled, it's prefab name will be null
                yield return HideToasterCo(null, blocked, toasterType);
                yield break;
            }

            var loader = new GoLoader(prefabName);
            yield return loader.Load();
            if (loader.state != GoLoader.State.LoadSuccess)
            {
                yield return HideToasterCo(null, blocked, toasterType);
                yield break;
            }

            var toasterGo = GameObject.Instantiate(loader.go) as GameObject;
            Utils.AddChildAndReset(toaster, toasterGo);

            var toasterInstance = toasterGo.GetComponent<Toaster>();
            toasterInstance.GetComponent<GUIAnchor>().SetDirty();
            toasterInstance.Init(_curInfo);

            var toasterPnl = toaster.GetComponent<UIPanel>();
            toasterPnl.sortingOrder = 6000;
            yield return new UIPanelAlphaAnimation(toasterPnl, 0, 1, _toasterDur).DoAnimation();

            yield return toasterInstance.Show(HideToasterCo(toasterGo, blocked, toasterType), DestroyToasterCo(toasterGo, prefabName));

        }


    }

    /// <summary>
    /// Instances handed over by DestroyToasterCo, destroyed when the next general toaster starts.
    /// </summary>
    private List<GameObject> deprecatedToasters = new List<GameObject>();

    private IEnumerator DestroyToasterCo(GameObject toasterInst, string prefabName)
    {
        // Destruction is deferred to the next ShowToasterCo; only the prefab is unloaded here.
        deprecatedToasters.Add(toasterInst);
        App.ResMgr.Unload(prefabName, typeof(GameObject));
        yield break;
    }

    /// <summary>
    /// Fades out, clears the busy flag, then prefers a toaster of the same kind as the one just
    /// shown. Example: after a blocked toaster with no blocked and two non-blocked entries queued,
    /// a non-blocked one is shown next. toasterType is passed on unchanged, not taken from the next
    /// info.
    /// </summary>
    private IEnumerator HideToasterCo(GameObject toasterInst, bool blocked, Toaster.ToasterType toasterType)
    {
        var toasterPnl = toaster.GetComponent<UIPanel>();
        yield return new UIPanelAlphaAnimation(toasterPnl, 1, 0, _toasterDur).DoAnimation();

        // Null when the toaster could not be shown.
        if (toasterInst != null)
        {
            toasterInst.SetActive(false);
        }
        _toasterShowing = false;
        
        if (_blockedInfos.Count > 0 || _noneBlockedInfos.Count > 0)
        {
            // has toaster to show
            if (blocked)
            {
                if (_blockedInfos.Count > 0)
                {
                    // blocked toaster
                    yield return ShowToasterCo(true, toasterType);
                }
                else if (_noneBlockedInfos.Count > 0)
                {
                    // nonblocked toaster
                    yield return ShowToasterCo(false, toasterType);
                }
            }
            else
            {
                if (_noneBlockedInfos.Count > 0)
                {
                    // nonblocked toaster
                    yield return ShowToasterCo(false, toasterType);
                }
                else if (_blockedInfos.Count > 0)
                {
                    // blocked toaster
                    yield return ShowToasterCo(true, toasterType);
                }
            }
        }
        else
        {
            // no toaster to show
            toaster.gameObject.SetActive(false);

            // Only when both queues are empty are gestures restored and the QuestReward follow-ups
            // run.
            CityAndMapViewEnabled = true;
            if (toasterType == Toaster.ToasterType.QuestReward)
            {
                App.ProxyMgr.AllianceProxy.checkAllianceGuideWhenLevelup();
                FTETriggerCondition.CheckForLevelUnlockFTE();
                CheckPopCommentWhenLevelUp();
            }
        }
    }

    #endregion Toaster

    #region InteractiveGesture

    /// <summary>
    /// Turning this off disables the NGUI camera, so no UI receives input, and also stops map
    /// gestures; each set posts CityViewInteractiveGestureEnabled.
    /// </summary>
    public bool MouseEnabled
    {
        get
        {
            return _mouseEnabled;
        }
        set
        {
            _mouseEnabled = value;
            currentCamera.enabled = value;
            if (MapView.Current != null)
            {
                MapView.Current.GestureEnabled = value;
            }
            
            App.EventMgr.Post(EventId.CityViewInteractiveGestureEnabled, value);
        }
    }

    /// <summary>
    /// Unlike MouseEnabled, this leaves the UI camera alone, so dialogs stay clickable while
    /// toasters block the map and city.
    /// </summary>
    private bool CityAndMapViewEnabled
    {
        set
        {
            if (MapView.Current != null)
            {
                MapView.Current.GestureEnabled = value;
            }

            App.EventMgr.Post(EventId.CityViewInteractiveGestureEnabled, value);
        }
    }

    private bool _mouseEnabled = true;
    /// <summary>
    /// Saved states for nested holds. Example: starting enabled, Hold, Hold, Release leaves input
    /// off; the second Release restores it. A Release with nothing held throws, as Stack.Pop does
    /// on an empty stack.
    /// </summary>
    private Stack<bool> _mouseFlagStack = new Stack<bool>();

    public void HoldMouseEnabled()
    {
        _mouseFlagStack.Push(_mouseEnabled);
        MouseEnabled = false;
    }

    public void ReleaseMouseEnabled()
    {
        MouseEnabled = _mouseFlagStack.Pop();
    }

    public IEnumerator ExecMouseDisabledTask(IEnumerator task)
    {
        HoldMouseEnabled();
        // Input stays off until the task completes and ReleaseMouseEnabled runs.
        yield return Task.Append(task, ReleaseMouseEnabled);
    }

    #endregion InteractiveGesture InteractiveGesture

    #region Custom Cursor

    private void AdaptCustomCursor()
    {
        var mousePos = Input.mousePosition;
        var uiCam = currentCamera.cachedCamera;	
        // Mouse pixels are turned into 0..1 viewport values and clamped, so an off-screen mouse
        // pins the cursor to the edge. Example: (960, 540) on a 1920x1080 screen gives (0.5, 0.5).
        mousePos.x = Mathf.Clamp01(mousePos.x / Screen.width);
        mousePos.y = Mathf.Clamp01(mousePos.y / Screen.height);
        cursorRoot.transform.position = uiCam.ViewportToWorldPoint(mousePos);
        // Local z is forced to -100 after the world placement.
        cursorRoot.transform.localPosition = new Vector3(cursorRoot.transform.localPosition.x, cursorRoot.transform.localPosition.y, -100);
    }

    public void SetCustomCursor(GameObject go)
    {
        // Destroys any previous cursor objects before parenting the new one; Update then moves
        // cursorRoot every frame.
        ClearCustomCursor();

        Utils.AddChildAndReset(cursorRoot, go);
        _bUsingCustomCursor = true;
    }

    public void ClearCustomCursor()
    {
        // Cleared first so Update stops moving cursorRoot; its children are destroyed, including
        // the object given to SetCustomCursor.
        _bUsingCustomCursor = false;
        if(cursorRoot != null && cursorRoot.transform != null)
        {
            Utils.DestroyAllChildren(cursorRoot);
        }
    }

    public GameObject cursorRoot;
    private bool _bUsingCustomCursor;

    #endregion Custom Cursor

    #region Drag and Drop

    /// <summary>
    /// One controller per drag type. RegisterDragController throws on a duplicate type, and every
    /// other method here does nothing for an unregistered type.
    /// </summary>
    private Dictionary<DragDropController.DragType, DragDropController> _dragControllers = new Dictionary<DragDropController.DragType, DragDropController>();

    public void RegisterDragController(DragDropController.DragType dragType, DragDropController controller)
    {
        _dragControllers.Add(dragType, controller);
    }

    public void AddDraggable(DragDropController.DragType dragType, IDraggable draggable)
    {
        if(_dragControllers.ContainsKey(dragType))
        {
            _dragControllers[dragType].AddDraggable(draggable);
        }
    }

    public void RmvDraggable(DragDropController.DragType dragType, IDraggable draggable)
    {
        if(_dragControllers.ContainsKey(dragType))
        {
            _dragControllers[dragType].RmvDraggable(draggable);
        }
    }

    public void AddDropable(DragDropController.DragType dragType, IDroppable droppable)
    {
        if(_dragControllers.ContainsKey(dragType))
        {
            _dragControllers[dragType].AddDroppable(droppable);
        }
    }

    public void RmvDropable(DragDropController.DragType dragType, IDroppable droppable)
    {
        if(_dragControllers.ContainsKey(dragType))
        {
            _dragControllers[dragType].RmvDroppable(droppable);
        }
    }

    public void AddDragListener(DragDropController.DragType dragType, DragDropController.NotifyDraggedHandler hdl)
    {
        if(_dragControllers.ContainsKey(dragType))
        {
            // Removal with RmvDragListener needs the same delegate, since -= removes a matching
            // delegate only.
            _dragControllers[dragType].notifyDraggedHdl += hdl;
        }
    }

    public void RmvDragListener(DragDropController.DragType dragType, DragDropController.NotifyDraggedHandler hdl)
    {
        if(_dragControllers.ContainsKey(dragType))
        {
            _dragControllers[dragType].notifyDraggedHdl -= hdl;
        }
    }

    public void AddDropListener(DragDropController.DragType dragType, DragDropController.NotifyDroppedHandler hdl)
    {
        if(_dragControllers.ContainsKey(dragType))
        {
            _dragControllers[dragType].notifyDroppedHdl += hdl;
        }
    }

    public void RmvDropListener(DragDropController.DragType dragType, DragDropController.NotifyDroppedHandler hdl)
    {
        if(_dragControllers.ContainsKey(dragType))
        {
            _dragControllers[dragType].notifyDroppedHdl -= hdl;
        }
    }

    public void AddLockListener(DragDropController.DragType dragType, DragDropController.NotifyLockHandler hdl)
    {
        if (_dragControllers.ContainsKey(dragType))
        {
            _dragControllers[dragType].notifyLockHdl += hdl;
        }
    }

    public void RmvLockListener(DragDropController.DragType dragType, DragDropController.NotifyLockHandler hdl)
    {
        if (_dragControllers.ContainsKey(dragType))
        {
            _dragControllers[dragType].notifyLockHdl -= hdl;
        }
    }

    public void ClearDragController(DragDropController.DragType dragType)
    {
        if(_dragControllers.ContainsKey(dragType))
        {
            _dragControllers[dragType].Clear();
        }
    }

    public void LockDragController(DragDropController.DragType dragType)
    {
        if (_dragControllers.ContainsKey(dragType))
        {
            _dragControllers[dragType].Lock();
        }
    }

    public void UnlockDragController(DragDropController.DragType dragType)
    {
        if (_dragControllers.ContainsKey(dragType))
        {
            _dragControllers[dragType].Unlock();
        }
    }

    #endregion Drag and Drop

    public GameObject hudRoot;
    public System.Action CitySceneLoadedHandler;

    public void UpdateBattleUI()
    {
        // Finds the first active BattleUIMediator under uiContainer; GetComponentInChildren
        // without true skips inactive objects, and a null result throws here.
        uiContainer.GetComponentInChildren<BattleUIMediator>().UpdateBattleUI();
    }

    /// <summary>
    /// Loads the HUD prefab, keeps it in hudRoot, places it under uiContainer and opens an
    /// HUDMediator on it; a failed load leaves hudRoot unchanged.
    /// </summary>
    public IEnumerator InitHUD()
    {
        var loader = new GoLoader("HUD");
        yield return loader.Load();
        if (loader.state != GoLoader.State.LoadSuccess)
        {
            yield break;
        }

        var HUD = GameObject.Instantiate(loader.go) as GameObject;
        hudRoot = HUD;
        var HUDView = HUD.GetComponent<HUDView>();
        Utils.AddChildAndReset(uiContainer, HUD);
        var mediator = HUD.AddComponent(typeof(HUDMediator)) as IMediator;
        
        mediator.OnRegister();
        mediator.OnOpen(null);
    }

    #region ClickEvent

    /// <summary>
    /// Independent debounce channels; a cooldown on one type never blocks another.
    /// </summary>
    public enum SingleClickTriggerType
    {
        ClickMap = 0,
        TrainTroop,
        SpendGold,
        BuildingMenuClicked,
        EventMenuItemClicked,
    }

    /// <summary>
    /// Runs triggerAction unless the same type is cooling down, then starts the cooldown after the
    /// action returns. A negative cdTime uses _commonCDTime. Example: with the default 0.1 s, a
    /// second trigger 0.05 s later is ignored and one 0.15 s later runs.
    /// </summary>
    public void TriggerSingleClick(SingleClickTriggerType triggerType, Action triggerAction, float cdTime = -1)
    {
        lock(_clickCDListLock)
        {
            if(_clickCDList.Contains(triggerType))
            {
                //trigger too fast, don't respond
                return;
            }

            _clickCDList.Add(triggerType);

            triggerAction();

            if(cdTime < 0)
            {
                App.TaskMgr.Exec(ClickCDCountDown(triggerType, _commonCDTime));
            }
            else
            {
                App.TaskMgr.Exec(ClickCDCountDown(triggerType, cdTime));
            }
        }        
    }

    private float _commonCDTime = 0.1f;
    private List<SingleClickTriggerType> _clickCDList = new List<SingleClickTriggerType>();
    private object _clickCDListLock = new object();

    /// <summary>
    /// Waits cdTime, then frees the type for the next trigger.
    /// </summary>
    private IEnumerator ClickCDCountDown(SingleClickTriggerType triggerType, float cdTime)
    {
        yield return Task.Wait(cdTime);

        lock(_clickCDListLock)
        {
            if(_clickCDList.Contains(triggerType))
            {
                _clickCDList.Remove(triggerType);
            }
        }
    }

    #endregion ClickEvent

    public void SetClickFrequencyLimitation(float intervalTime)
    {
        // Sets a static NGUI value, so the limit applies to every UICamera.
        UICamera.clickIntervalTime = intervalTime;
    }

    private StreamDoubleConfirmMediator mStreamDoubleConfirm;

    /// <summary>
    /// Keeps a single instance: later calls only refresh it with the new param until
    /// DestoryStreamDoubleConfirm removes it.
    /// </summary>
    public void OpenStreamDoubleConfirm(object param)
    {
        if (mStreamDoubleConfirm != null)
        {
            mStreamDoubleConfirm.RefreshInfo(param);
            return;
        }

        var goPrefab = App.ResMgr.LoadSync<GameObject>("StreamDoubleConfirm");
        var go = GameObject.Instantiate(goPrefab) as GameObject;
        mStreamDoubleConfirm = go.AddComponent<StreamDoubleConfirmMediator>();
        Utils.AddChildAndReset(uiContainer, go, false);
        mStreamDoubleConfirm.GetComponent<GUIAnchor>().SetDirty();
        mStreamDoubleConfirm.OnRegister();
        mStreamDoubleConfirm.OnOpen(param);
    }
    
    public void DestoryStreamDoubleConfirm()
    {
        if (mStreamDoubleConfirm != null)
        {
            mStreamDoubleConfirm.OnRemove();
            GameObject.Destroy(mStreamDoubleConfirm.gameObject);
            mStreamDoubleConfirm = null;
        }
    }

    private StreamConfirmMediator mStreamConfirm;

    /// <summary>
    /// Same single-instance behaviour as the double confirm, with message and callback packed into
    /// a Tupple.
    /// </summary>
    public void OpenStreamConfirm(string message, Action callback = null)
    {
        var param = new Tupple<string, Action>();
        param.Item1 = message;
        param.Item2 = callback;
        
        if (mStreamConfirm != null)
        {
            mStreamConfirm.RefreshInfo(param);
            return;
        }

        var goPrefab = App.ResMgr.LoadSync<GameObject>("StreamConfirm");
        var go = GameObject.Instantiate(goPrefab) as GameObject;
        mStreamConfirm = go.AddComponent<StreamConfirmMediator>();
        Utils.AddChildAndReset(uiContainer, go, false);
        mStreamConfirm.GetComponent<GUIAnchor>().SetDirty();
        mStreamConfirm.OnRegister();
        mStreamConfirm.OnOpen(param);
    }

    public void DestoryStreamConfirm()
    {
        if (mStreamConfirm != null)
        {
            mStreamConfirm.OnRemove();
            GameObject.Destroy(mStreamConfirm.gameObject);
            mStreamConfirm = null;
        }
    }

    private LoginMediator mLoginMediator;
    /// <summary>
    /// Uses DestroyImmediate, so the view is gone before this method returns.
    /// </summary>
    public void DestoryLoginView()
    {
        if (mLoginMediator != null)
        {
            mLoginMediator.OnRemove();
            GameObject.DestroyImmediate(mLoginMediator.gameObject);
            mLoginMediator = null;
        }
    }

    /// <summary>
    /// The view is parented under sceneSwitcher rather than uiContainer, so deactivating
    /// sceneSwitcher also hides it.
    /// </summary>
    public void OpenLoginView()
    {
        var goPrefab = App.ResMgr.LoadSync<GameObject>("LoginView");
        var go = GameObject.Instantiate(goPrefab) as GameObject;
        mLoginMediator = go.AddComponent<LoginMediator>();
        Utils.AddChildAndReset(sceneSwitcher, go, false);
        mLoginMediator.OnRegister();
        mLoginMediator.OnOpen(null);
    }

    public void CaptureScreenShot(Action<RenderTexture> onComplete)
    {
    }

    public bool BlurEnabled { get; set; }

    bool is_opening_comment_dialog = false;
    bool need_wait_something = false;	// 等待其他事件处理完本次回合
    /// <summary>
    /// Set by SetPlayerLevelup and consumed by the next CheckPopCommentWhenLevelUp.
    /// </summary>
    bool is_player_level_up;
    /// <summary>
    /// Starts PopCommentDialog when no pop time is stored, or when at least 48*60*60 = 172800 units
    /// of CurrentServerTime have passed. Example: stored 1000000 and now 1172800 pops; now 1172799
    /// does not. A stored value that is not a number makes Convert.ToUInt64 throw.
    /// </summary>
    public void IsShouldPopComment()
    {
        if (!PlayerPrefs.HasKey(GUIMgr.KEY_LAST_POP_TIME) )
        {
            //first pop up comment dlg
            App.TaskMgr.Exec(PopCommentDialog());
        }
        else
        {
            ulong server_time = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
            string last_pop_time = PlayerPrefs.GetString(GUIMgr.KEY_LAST_POP_TIME);
            ulong uaa = System.Convert.ToUInt64(server_time);
            ulong uab= System.Convert.ToUInt64(last_pop_time);
            if (uaa >= uab + 48 * 60 * 60)
            {
                App.TaskMgr.Exec(PopCommentDialog());
            }
        }
    }

    /// <summary>
    /// Polls once per frame until no dialog, reward toaster or expanded event menu is showing, a
    /// MainChrome is loaded, nothing asked to wait, and the scene is the city or the map. The time
    /// is saved before OpenDialog, so the 48-hour window restarts whether or not the open is
    /// accepted.
    /// </summary>
    public IEnumerator PopCommentDialog()
    {
        is_opening_comment_dialog = true;
        //等待切换场景，以及现在还没显示评价对话框
        while (true)
        {
            if (need_wait_something || GetCurrentDialog() != null || this.questRewardToasterShow || chrome == null || this.MainChrome.eventMenu == null || this.MainChrome.eventMenu.Activated  || //展开事件菜单
                (App.SceneMgr.CurrentSceneId != SceneId.scn_city && App.SceneMgr.CurrentSceneId != SceneId.scn_map)
                )
                //如果是场景中、打开了对话框的
            {
                yield return null;
            }

            else
            {
                break;
            }
        }

        is_opening_comment_dialog = false;
        ulong now_time = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        PlayerPrefs.SetString(GUIMgr.KEY_LAST_POP_TIME, now_time.ToString());

        App.GUIMgr.OpenDialog(GUIDialogId.CommentDialog, null, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
    }

    /// <summary>
    /// Acts once per level-up flag. The parameter holds '|'-separated levels; example: "5|10|20"
    /// with player level 10 calls IsShouldPopComment. A level entry that is not a number makes
    /// Convert.ToInt32 throw.
    /// </summary>
    public void CheckPopCommentWhenLevelUp()
    {
        if (is_player_level_up)
        {
            is_player_level_up = false;
        }
        else
        {
            return;
        }

        int player_level = (int)App.ProxyMgr.PlayerProxy.player.level;

        if (GDSKit.parameter.HasInstance("comment_popup_need_player_level") )
        {
            string need_level_str = GDSKit.parameter.GetInstance("comment_popup_need_player_level").parameter_value;
            string[] level_arr = need_level_str.Split('|');
            for (int i = 0; i< level_arr.Length; ++i)
            {
                if (player_level == System.Convert.ToInt32(level_arr[i]))
                {
                    IsShouldPopComment();
                    break;
                }
            }
        }

        
    }

    public void SetNeedWaitSomething(bool is_wait)
    {
        need_wait_something = is_wait;
    }

    public void SetPlayerLevelup(bool is_up)
    {
        is_player_level_up = is_up;
    }

    /// <summary>
    /// Does nothing before SetShowedOffLineReward or while ReBuildCity is already on top.
    /// CloseAllDialogs takes AnimLock when it runs, so the ReBuildCity open that follows finds the
    /// lock held: queued if its registered option waits, dropped if it is IfFailIgnore.
    /// </summary>
    public void PopUpReBuildCityDialog()
    {
        if(!isShowedOffLineReward)
        {
            return;
        }

        if(GetCurrentDialog() != null && GetCurrentDialog().dialogId == GUIDialogId.ReBuildCity)
        {
            return;
        }

        if (AppEnv.IsTriggerFTE)
        {
            StopTriggerFTE();
        }

        if (App.GUIMgr.IsAnyDialogShowing())
        {
            App.GUIMgr.CloseAllDialogs();
        }

        App.GUIMgr.MainChrome.CloseCityInfoView();
        App.GUIMgr.MainChrome.CloseEventMenu();

        App.GUIMgr.OpenDialog(GUIDialogId.ReBuildCity, null, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
    }

    private bool isShowedOffLineReward = false;

    public void SetShowedOffLineReward()
    {
        isShowedOffLineReward = true;
    }

    /// <summary>
    /// A broken city goes straight to the rebuild dialog. Otherwise, outside FTE and on the first
    /// city entry, it shows the first-pay notice or checks alliance guidance, then handles any
    /// delayed power change.
    /// </summary>
    public void CheckPopupTipDialog()
    {
        if (App.ProxyMgr.CityProxy.city.cityStatus == proto_structs.CityStatusType.CITYSTATUS_BROKEN)
        {
            App.GUIMgr.PopUpReBuildCityDialog();
        }
        else
        {
            if (!AppEnv.IsFTE && !AppEnv.IsTriggerFTE && !App.ProxyMgr.ApplicationProxy.isFirstEnterCityView)
            {
                // Set before the event-menu check, so returning there still counts as the first
                // entry and this block does not run again while the flag stays true.
                App.ProxyMgr.ApplicationProxy.isFirstEnterCityView = true;

                bool popFirstPay = App.ProxyMgr.PaymentProxy.NeedPopupFirstPayNotice();
                
                if (App.GUIMgr.MainChrome.eventMenu.Activated || App.GUIMgr.MainChrome.eventMenu.ActivingDeactiving)
                {
                    //展开事件菜单
                    return;
                }
                if (popFirstPay)
                {
                    App.ProxyMgr.PaymentProxy.SaveFirstPayPopTime();
                    App.GUIMgr.OpenDialog(GUIDialogId.FirstPayDialog, null, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
                }
                else
                {
                    App.ProxyMgr.AllianceProxy.checkAllianceGuideWhenLogin();
                }
                App.ProxyMgr.MarchTeamProxy.HandleDelayedShowPowerChange();
            }
        }
    }
}
