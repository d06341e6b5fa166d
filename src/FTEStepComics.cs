/*
 * Tutorial steps for the comic intro and narration, each driving the FTEMask singleton. Picture
 * and mask steps pass a show or hide request to the mask, and where they wait, they resume on the
 * picture-action-finish event. Narration steps type a line and poll until typing stops. By default
 * they then wait for a tutorial click before hiding the narration.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FTEStepComicsPictureShow : FTEStepBase
{
    private int index;
    private string pictureName;

    public FTEStepComicsPictureShow(int index, string pictureName) :
        base()
    {
        this.index = index;
        this.pictureName = pictureName;
    }

    public override IEnumerator Exec()
    {
        // Only slot 0 waits for the action-finish event; other indices return at once, so the next
        // step starts without waiting.
        if (index == 0)
        {
            SetWaitEventId(EventId.ComicsPictureActionFinish);
            SingleInstanceComponent<FTEMask>.Get().SetComicsPictureShow(index, true, pictureName);
            yield return WaitEventId();
        }
        else
        {
            SingleInstanceComponent<FTEMask>.Get().SetComicsPictureShow(index, true, pictureName);
        }
    }
}

public class FTEStepComicsPictureHide : FTEStepBase
{
    private int index;

    public FTEStepComicsPictureHide(int index) :
        base()
    {
        this.index = index;
    }

    public override IEnumerator Exec()
    {
        // Same rule as showing: only slot 0 blocks until the action-finish event.
        if (index == 0)
        {
            SetWaitEventId(EventId.ComicsPictureActionFinish);
            SingleInstanceComponent<FTEMask>.Get().SetComicsPictureShow(index, false, string.Empty);
            yield return WaitEventId();
        }
        else
        {
            SingleInstanceComponent<FTEMask>.Get().SetComicsPictureShow(index, false, string.Empty);
        }
    }
}

public class FTEStepNarrationSpeak : FTEStepBase
{
    private List<string> words;
    private bool blockAction = true;

    public FTEStepNarrationSpeak(string word, bool blockAction = true) :
        base()
    {
        this.words = new List<string>{word};
        this.blockAction = blockAction;
    }

    public FTEStepNarrationSpeak(List<string> words, bool blockAction = true, int wordIndex = 0) :
        base()
    {
        this.words = words;
        this.blockAction = blockAction;
    }

    public override IEnumerator Exec()
    {
        if ((this.words != null) && (this.words.Count > 0))
        {
            // Words are spoken one after another, and HideNarrationSpeak runs only after the loop
            // ends.
            foreach (string word in this.words)
            {
                SingleInstanceComponent<FTEMask>.Get().NarrationSpeak(word);
                while(SingleInstanceComponent<FTEMask>.Get().IsNarrationSpeaking)
                {
                    yield return null;
                }
                if (blockAction)
                {
                    // SetWaitEventId adds the click id back and resets the received flag, because
                    // OnEvent removed the id on the previous click.
                    SetWaitEventId(EventId.FTEClick);
                    yield return WaitEventId();
                    // If the click came while the typing effect was still active, that click only
                    // completes the text, and a second click is needed to move on.
                    if (SingleInstanceComponent<FTEMask>.Get().narrationTyping != null && SingleInstanceComponent<FTEMask>.Get().narrationTyping.isActive)
                    {
                        SingleInstanceComponent<FTEMask>.Get().narrationTyping.Finish();
                        SetWaitEventId(EventId.FTEClick);
                        yield return WaitEventId();
                    }
                }
                else
                {
                    // Without blocking, the step ends after the first word stops typing and the
                    // narration stays on screen.
                    yield break;
                }
            }
            SingleInstanceComponent<FTEMask>.Get().HideNarrationSpeak();               
        }
    }
}

public class FTEStepNarrationTellSelectCamp : FTEStepBase
{
    private bool blockAction = true;

    public FTEStepNarrationTellSelectCamp(bool blockAction = true) :
        base()
    {
        this.blockAction = blockAction;
    }

    public override IEnumerator Exec()
    {
        // The line is built around the translated camp name, looked up under common.camp plus the
        // camp type's integer value.
        SingleInstanceComponent<FTEMask>.Get().NarrationSpeak("我向着" + DI18n.T("common.camp" + ((int)App.ProxyMgr.LoginProxy.CurrentCampType).ToString()) + "的方向逃亡，希望能够找到一个避难所。");
        while(SingleInstanceComponent<FTEMask>.Get().IsNarrationSpeaking)
        {
            yield return null;
        }
        if (blockAction)
        {
            SetWaitEventId(EventId.FTEClick);
            yield return WaitEventId();
            if (SingleInstanceComponent<FTEMask>.Get().narrationTyping != null && SingleInstanceComponent<FTEMask>.Get().narrationTyping.isActive)
            {
                SingleInstanceComponent<FTEMask>.Get().narrationTyping.Finish();
                SetWaitEventId(EventId.FTEClick);
                yield return WaitEventId();
            }
        }
        else
        {
            // Non-blocking mode ends here and leaves the narration visible.
            yield break;
        }
        SingleInstanceComponent<FTEMask>.Get().HideNarrationSpeak();
    }
}

public class FTEStepComicsMaskShow : FTEStepBase
{
    public FTEStepComicsMaskShow() :
        base()
    {
    }

    public override IEnumerator Exec()
    {
        // The wait is registered before the mask call, so a finish event raised during that call
        // is not missed.
        SetWaitEventId(EventId.ComicsPictureActionFinish);
        SingleInstanceComponent<FTEMask>.Get().ShowComicsMask();
        yield return WaitEventId();
    }
}

public class FTEStepComicsMaskHide : FTEStepBase
{
    public FTEStepComicsMaskHide() :
        base()
    {
    }

    public override IEnumerator Exec()
    {
        SetWaitEventId(EventId.ComicsPictureActionFinish);
        SingleInstanceComponent<FTEMask>.Get().HideComicsMask();
        yield return WaitEventId();
    }
}
