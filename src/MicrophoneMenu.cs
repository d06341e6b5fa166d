/*
 * Drives the hold-to-talk voice popup. Recording calls and ChatProxy UI events switch its icon,
 * prompt and tip labels, and most end states show a tip and schedule the popup to hide after two
 * seconds. openstate tracks visibility and gates Update. Update counts the hide timer down only
 * while isRecordStart is false. While recording with showVolume on, it reads
 * App.SoundRecordMgr.Volume every 0.2 seconds into the ten-pair meter. StartRecordData does not
 * set isRecordStart, so the meter only moves after StartRecord has run.
 */
using System.Collections;
using UnityEngine;
using proto_structs;

public class MicrophoneMenu : ChromeIconsMenu
{
    public UILabel lbTipInfo;
    public UILabel lbSendInfo;
    public UISprite sprState;
    public GameObject[] volumePoint_L;
    public GameObject[] volumePoint_R;
    public GameObject voiceGroup;
    public GameObject sendBg;
    public GameObject tipBg;

    /// <summary>
    /// True while the popup is shown; Update does nothing while it is false.
    /// </summary>
    private bool openstate;
    private bool isRecordStart = false;

    /// <summary>
    /// Set by DelayHide while an auto-hide is pending; hidingTime holds the seconds left.
    /// </summary>
    private bool isHiding = false;
    private bool isStartRecordData = false;
    private bool showVolume = false;
    private const float checkFrequency = 0.2f;
    /// <summary>
    /// Time gathered toward the next volume sample.
    /// </summary>
    private float delta = 0.0f;
    private float hidingTime = 0f;
    /// <summary>
    /// Set by the DragOut event and cleared by DrgBack; it decides whether StartRecordData shows
    /// the send prompt or the cancel prompt.
    /// </summary>
    private bool isDragOut = false;

    public override void InitMenu(Chrome chrome)
    {
        base.InitMenu(chrome);

        UIPanel p = GetComponent<UIPanel>();
        // The panel starts transparent; the open and close animations fade its alpha over the base
        // menu's durations.
        p.alpha = 0;

        openingAnim = new FloatPropertyUpdateAnimation(p, 0, 1, "alpha", openDuration);
        openingAnim.easeType = GoEaseType.Linear;

        closingAnim = new FloatPropertyUpdateAnimation(p, 1, 0, "alpha", closeDuration);
        closingAnim.easeType = GoEaseType.Linear;
        
    }

    public override IEnumerator Open(params object[] args)
    {
        return base.Open(args);

    }

    /// <summary>
    /// Clamps the value to 0..100 and lights matching pairs of the left and right meters, so both
    /// arrays need at least ten entries. Below 10 nothing is lit, 10 to 29 lights pair 0, and 78
    /// and above lights all ten.
    /// </summary>
    public void SetVolume(int value)
    {
        if (value < 0)
        {
            value = 0;
        }
        else if (value > 100)
        {
            value = 100;
        }

        if (value < 10)
        {
            for (int i = 0; i < 10; i++)
            {
                volumePoint_L[i].SetActive(false);
                volumePoint_R[i].SetActive(false);
            }
        }
        else if (value >= 10 && value < 30)
        {
            for (int i = 0; i < 10; i++)
            {
                if (i == 0)
                {
                    volumePoint_L[i].SetActive(true);
                    volumePoint_R[i].SetActive(true);
                } 
                else
                {
                    volumePoint_L[i].SetActive(false);
                    volumePoint_R[i].SetActive(false);
                }
            }
        }
        else if (value >= 30 && value < 78)
        {
            volumePoint_L[0].SetActive(true);
            volumePoint_R[0].SetActive(true);
            // 开始节点索引
            int start = (value - 30) / 8;

            for (int i = 1; i < 10; i++)
            {
                GameObject l = volumePoint_L[i];
                GameObject r = volumePoint_R[i];
                if (i < start)
                {
                    l.SetActive(true);
                    r.SetActive(true);
                }
                else
                {
                    l.SetActive(false);
                    r.SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < 10; i++)
            {
                volumePoint_L[i].SetActive(true);
                volumePoint_R[i].SetActive(true);
            }
        }
    }

    void Reset()
    {
        // Clears the meter, the labels and every recording flag, but leaves hidingTime and
        // openstate as they are.
        SetVolume(0);

        lbTipInfo.text = string.Empty;
        lbSendInfo.text = string.Empty;
        isDragOut = false;
        isRecordStart = false;
        isStartRecordData = false;
        isHiding = false;
        showVolume = false;
    }
    public void HideSelf()
    {
        openstate = false;
        isHiding = false;
        Utils.SetActive(gameObject, false);
    }
    public void ShowSelf()
    {
        openstate = true;
        Utils.SetActive(gameObject, true);

    }

    public void DoInit()
    {
        GUIAnchor anchor = gameObject.GetComponent<GUIAnchor>();
        if (anchor != null)
        {
            anchor.UpdateToAnchor();
            anchor.ForceUpdateLayouts(false);
        }
        // After laying out against its anchor, the popup starts hidden.
        HideSelf();
    }

    private void DelayHide(float second)
    {
        isHiding = true;
        this.hidingTime = second;
    }

    private void CancelDelayHide()
    {
        // The timer is zeroed only if a hide is pending and the popup is open; isHiding is cleared
        // in every case.
        if (isHiding && openstate)
        {
            this.hidingTime = 0;
        }
        isHiding = false;
    }

    /// <summary>
    /// 开始录音
    /// </summary>
    public void StartRecord()
    {
        // The pending hide is cancelled before Reset, because Reset clears isHiding, after which
        // CancelDelayHide would leave the timer running.
        CancelDelayHide();
        Reset();
        ShowSelf();
        Utils.SetActive(voiceGroup, true);
        showVolume = true;
        lbSendInfo.text = DI18n.T("dialog.voice.please_speak");
        sendBg.SetActive(true);
        lbTipInfo.text = string.Empty;
        tipBg.SetActive(false);
        sprState.gameObject.SetActive(true);
        sprState.spriteName = "voice_record";
        // With isRecordStart set, Update polls the volume and pauses any hide countdown.
        isRecordStart = true;
    }

    public void StartRecordData()
    {
        lbTipInfo.text = string.Empty;
        tipBg.SetActive(false);

        // The prompt follows isDragOut: the send hint when not dragged out, the cancel hint when
        // dragged out.
        if (!isDragOut)
        {
            lbSendInfo.text = DI18n.T("dialog.voice.release_to_send");
            sprState.spriteName = "voice_send";
        }
        else
        {
            lbSendInfo.text = DI18n.T("dialog.voice.move_to_cancel");
            sprState.spriteName = "voice_cancel";
        }
        sprState.gameObject.SetActive(true);
        sendBg.SetActive(true);
        showVolume = true;
        isStartRecordData = true;
    }

    /// <summary>
    /// Shows the no-sound tip and schedules a two-second hide. Unlike OnInputTimeOut it leaves
    /// isRecordStart as it is, and if that flag is set the countdown stays paused until a later
    /// call clears it.
    /// </summary>
    public void OnNoSpeak()
    {
        if (isHiding)
        {
            CancelDelayHide();
        }
        if (!openstate)
        {
            ShowSelf();
        }
        Utils.SetActive(voiceGroup, false);
        showVolume = false;
        lbTipInfo.text = DI18n.T("dialog.voice.no_sound");
        tipBg.SetActive(true);
        sendBg.SetActive(false);
        lbSendInfo.text = string.Empty;
        DelayHide(2);
    }

    /// <summary>
    /// Only clears flags; the popup stays as it is until another call hides or updates it.
    /// </summary>
    public void EndRecordVoice()
    {
        isRecordStart = false;
        isStartRecordData = false;
        showVolume = false;
    }

    private void Update()
    {
        if (!openstate)
        {
            return;
        }
        if(hidingTime > 0 && !isRecordStart)
        {
            hidingTime -= Time.deltaTime;
            if(hidingTime <= 0 && openstate)
            {
                HideSelf();
                hidingTime = 0;
            }
        }
        if (!isRecordStart || !showVolume)
        {
            return;
        }
        delta += Time.deltaTime;
        if (delta >= checkFrequency)
        {
            // Subtracting the period rather than zeroing keeps samples on a 0.2 s cadence when
            // frames run longer.
            delta -= checkFrequency;
            SetVolume(App.SoundRecordMgr.Volume);
        }
    }

    public void OnChatUIStateRecv(ChatProxy.ChatUIStateEvent ev)
    {
        // Events not listed here are ignored.
        switch (ev)
        {
            case ChatProxy.ChatUIStateEvent.DragOut:
                OnDragOut();
                break;
            case ChatProxy.ChatUIStateEvent.DrgBack:
                OnDragBack();
                break;
            case ChatProxy.ChatUIStateEvent.OnlyClick:
                OnOnlyClick();
                break;
            case ChatProxy.ChatUIStateEvent.ClickFrequent:
                OnClickFrequent();
                break;
            case ChatProxy.ChatUIStateEvent.Cancel:
                Canceled();
                break;
        }
    }

    private void OnDragOut()
    {
        sprState.gameObject.SetActive(true);
        sprState.spriteName = "voice_cancel";
        lbTipInfo.text = string.Empty;
        tipBg.SetActive(false);
        lbSendInfo.text = DI18n.T("dialog.voice.move_to_cancel");
        sendBg.SetActive(true);
        isDragOut = true;
    }

    private void OnDragBack()
    {
        sprState.gameObject.SetActive(true);
        // On drag back, the icon and prompt return to record or send depending on whether
        // StartRecordData has run.
        if (!isStartRecordData)
        {
            sprState.spriteName = "voice_record";
        }
        else
        {
            sprState.spriteName = "voice_send";
        }
        lbTipInfo.text = string.Empty;
        tipBg.SetActive(false);
        if (isStartRecordData)
        {
            lbSendInfo.text = DI18n.T("dialog.voice.release_to_send");
        }
        else
        {
            lbSendInfo.text = DI18n.T("dialog.voice.please_speak"); 
        }
        sendBg.SetActive(true);
        isDragOut = false;
    }

    private void Canceled()
    {
        CancelDelayHide();
        if (!openstate)
        {
            ShowSelf();
        }
        sprState.gameObject.SetActive(false);
        Utils.SetActive(voiceGroup, false);
        showVolume = false;
        lbSendInfo.text = string.Empty;
        sendBg.SetActive(false);
        lbTipInfo.text = DI18n.T("dialog.voice.cancel_recording");
        tipBg.SetActive(true);
        DelayHide(2);
    }

    private void OnOnlyClick()
    {
        CancelDelayHide();
        if (!openstate)
        {
            ShowSelf();
        }
        sprState.gameObject.SetActive(false);
        showVolume = false;
        Utils.SetActive(voiceGroup, false);
        lbSendInfo.text = string.Empty;
        sendBg.SetActive(false);
        lbTipInfo.text = DI18n.T("dialog.voice.press_to_talk");
        tipBg.SetActive(true);
        // A bare click also clears isRecordStart so that the two-second hide can count down.
        isRecordStart = false;
        DelayHide(2);
    }

    private void OnClickFrequent()
    {
        CancelDelayHide();
        if (!openstate)
        {
            ShowSelf();
        }
        sprState.gameObject.SetActive(false);
        Utils.SetActive(voiceGroup, false);
        lbSendInfo.text = string.Empty;
        sendBg.SetActive(false);
        showVolume = false;
        lbTipInfo.text = DI18n.T("dialog.voice.press_fast");
        tipBg.SetActive(true);
        DelayHide(2);
    }

    public void ShowTipsInfo(string param)
    {
        if (isHiding)
        {
            CancelDelayHide();
        }
        if (!openstate)
        {
            ShowSelf();
        }
        #region 正在发送录音时
        // While a recording is in progress the popup is shown, but the tip is not displayed and no
        // hide is scheduled.
        if (isRecordStart || isStartRecordData)
        {
            return;
        }
        #endregion
        Utils.SetActive(voiceGroup, false);
        sprState.gameObject.SetActive(false);
        lbSendInfo.text = string.Empty;
        sendBg.SetActive(false);
        lbTipInfo.text = param;
        tipBg.SetActive(true);
        DelayHide(2);
    }

    #region 对接callback
    public void OnInputTimeOut()
    {
        CancelDelayHide();
        if (!openstate)
        {
            ShowSelf();
        }
        sprState.gameObject.SetActive(false);
        Utils.SetActive(voiceGroup, false);
        // Clearing both recording flags stops volume polling and lets the hide timer run.
        isRecordStart = false;
        isStartRecordData = false;
        lbSendInfo.text = string.Empty;
        sendBg.SetActive(false);
        showVolume = false;
        lbTipInfo.text = DI18n.T("dialog.voice.no_sound");
        tipBg.SetActive(true);
        DelayHide(2);
    }

    public void OnInterrupt()
    {
        // Only isRecordStart is cleared, which stops volume polling and lets any pending hide
        // count down.
        isRecordStart = false;
    }
    /// <summary>
    /// 关闭菜单
    /// </summary>
    public void OnCloseMenu()
    {
        // Clears state, then hides at once without any delay.
        Reset();
        HideSelf();
    }
    #endregion
}
