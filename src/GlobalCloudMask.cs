/*
 * Plays a cloud animation that covers the screen while work runs behind it, and counts nested
 * StartMask/EndMask calls in c. The first StartMask from idle activates the object, blocks GUI
 * mouse input and plays the cover clip. When that clip ends, the optional under-cover coroutine
 * runs. Once the count is back to zero and that work is done, the reverse clip plays, and then the
 * object is hidden. DoUpdate moves the state from NOT_STARTED through PLAYING and WAITTING to
 * PLAYING_BACK, and SyncState chooses each transition from the count and the state. Each callback
 * is cleared right after it fires.
 */
using System;
using System.Collections;
using UnityEngine;

public class GlobalCloudMask : MonoBehaviour
{
    public Animator animator;

    enum AnimState
    {
        NOT_STARTED,
        PLAYING,
        WAITTING,
        PLAYING_BACK,
    }

    /// <summary>
    /// The number of StartMask calls not yet matched by EndMask; EndMask never takes it below zero.
    /// </summary>
    private int c = 0;
    private bool ShowMask { get { return c > 0; } }

    // 后台执行
    Action onStartCover;

    // 前台匿影工作执行完毕
    Action onFinishCover;

    // 后台执行
    Action onStartUncover;

    // 前台匿影工作执行完毕
    Action onFinishUncover;

    // 在前台匿影过程中的协程
    IEnumerator underCoverCor;

    private AnimState animState;

    // 回放期间新的首次调用的参数，回放结束后生效
    private CloudMaskArg pendingArg;
    /// <summary>
    /// True while pendingArg holds callbacks that DoUpdate installs once playback ends.
    /// </summary>
    private bool hasPendingArg;

    // 前台匿影协程是否仍在执行
    private bool underCoverRunning;

    void Start()
    {
        gameObject.SetActive(false);
    }

    void SetActive(bool active)
    {
        // Acts only on a real change, so repeated calls do not toggle mouse input again.
        if (active != gameObject.activeSelf)
        {
            gameObject.SetActive(active);
            // 如果激活，则禁止GUI接受鼠标输入；反之
            App.GUIMgr.MouseEnabled = !active;
        }
    }

    // 开始匿影
    public void StartMask(CloudMaskArg arg)
    {
        App.SoundMgr.Play("se_other_cloudmask", -1);
        // Callbacks are taken only on the outermost call; the arguments of nested calls are
        // ignored until the count returns to zero.
        if (c == 0)
        {
            // The uncover has already begun when the state is still WAITTING after the
            // under-cover work: PLAYING_BACK is set only on the next frame.
            if (animState == AnimState.PLAYING_BACK || (animState == AnimState.WAITTING && !underCoverRunning))
            {
                // Installing these now would overwrite callbacks of the cycle that is still
                // uncovering, such as onFinishUncover, so they are held back.
                pendingArg = arg;
                hasPendingArg = true;
            }
            else
            {
                TakeCallbacks(arg);
            }
        }
        c++;
        SyncState();
    }

    private void TakeCallbacks(CloudMaskArg arg)
    {
        onStartCover = arg.onStartCover;
        onFinishCover = arg.onFinishCover;
        onStartUncover = arg.onStartUncover;
        onFinishUncover = arg.onFinishUncover;
        underCoverCor = arg.underCoverCor;
    }

    // 完成匿影
    public void EndMask()
    {
        if (c > 0)
        {
            c--;
        }
        SyncState();
    }

    /// <summary>
    /// The new state is set one frame later, so DoUpdate checks normalizedTime only after the newly
    /// played clip has had a frame to start.
    /// </summary>
    void ChangeStateNextFrame(AnimState dstState)
    {
        StartCoroutine(InvokeNextFrame(
            () =>
            {
                animState = dstState;
            }
        ));
    }

    IEnumerator InvokeNextFrame(Action callback)
    {
        yield return null;
        if (callback != null) callback();
    }

    void ChangeState(AnimState dstState)
    {
        animState = dstState;
    }

    void SyncState()
    {
        // Fully idle: hide the mask, which also turns GUI mouse input back on, and stop the
        // per-frame updates.
        if (!ShowMask && animState == AnimState.NOT_STARTED)
        {
            SetActive(false);
            // 关闭Update
            App.UpdateMgr.RmvUpdate(DoUpdate);
        }

        // First request from idle: show the mask, play the cover clip from its start and fire
        // onStartCover.
        if (ShowMask && animState == AnimState.NOT_STARTED)
        {
            SetActive(true);
            App.UpdateMgr.AddUpdate(DoUpdate);
            animator.speed = 1;
            animator.Play("ani_loading_yun", 0, 0);
            OnStartPlayAnimation();
            ChangeStateNextFrame(AnimState.PLAYING);
        }

        // Uncover only when no requests remain and both the cover clip and any under-cover work
        // have finished.
        if (!ShowMask && animState == AnimState.WAITTING && !underCoverRunning)
        {
            animator.Play("ani_loading_yun_back", 0, 0);
            OnStartPlaybackAnimation();
            ChangeStateNextFrame(AnimState.PLAYING_BACK);
        }
    }

    IEnumerator RunUnderCoverCoroutine()
    {
        Utils.AssertNotNull(underCoverCor);
        // Waits for the caller's coroutine to complete before onFinishCover fires and SyncState
        // may start the uncover.
        yield return underCoverCor;
        underCoverRunning = false;
        OnPlayAnimFinished();
        SyncState();
    }

    void DoUpdate()
    {
        if (animState == AnimState.PLAYING)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.999f)
            {
                // With under-cover work, the state stays WAITTING while that work runs on the task
                // manager; underCoverRunning keeps SyncState from uncovering until it ends.
                if (underCoverCor != null)
                {
                    ChangeState(AnimState.WAITTING);
                    underCoverRunning = true;
                    App.TaskMgr.Exec(RunUnderCoverCoroutine());
                }
                else
                {
                    ChangeState(AnimState.WAITTING);
                    OnPlayAnimFinished();
                    SyncState();
                }
            }
        }

        if (animState == AnimState.PLAYING_BACK)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.999f)
            {
                // The state returns to NOT_STARTED before SyncState runs, so a StartMask made
                // during playback (count above zero) starts a new cover, and otherwise the mask is
                // hidden.
                ChangeState(AnimState.NOT_STARTED);
                OnPlaybackAnimFinished();
                if (hasPendingArg)
                {
                    TakeCallbacks(pendingArg);
                    hasPendingArg = false;
                }
                SyncState();
            }
        }
    }

    void OnStartPlayAnimation()
    {
        if (onStartCover != null)
        {
            onStartCover();
            onStartCover = null;
        }
    }

    // 前台匿影时
    void OnPlayAnimFinished()
    {
        if (onFinishCover != null)
        {
            onFinishCover();
            onFinishCover = null;
        }
    }

    void OnStartPlaybackAnimation()
    {
        if (onStartUncover != null)
        {
            onStartUncover();
            onStartUncover = null;
        }
    }

    void OnPlaybackAnimFinished()
    {
        if (onFinishUncover != null)
        {
            onFinishUncover();
            onFinishUncover = null;
        }
    }
}
