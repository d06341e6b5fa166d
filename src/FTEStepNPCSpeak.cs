/*
 * Makes the NPC speak one or more lines at a position, waiting after each line until the mask
 * stops speaking and, when blocking, for a tutorial click.
 */
using System.Collections;
using System.Collections.Generic;


public class FTEStepNPCSpeak : FTEStepBase
{
    private FTEMask.Position position;
    private List<string> words;
    private int wordIndex;
    /// <summary>
    /// When false, the step ends right after the first line finishes speaking, so later lines in
    /// the list are never shown.
    /// </summary>
    private bool blockAction = true;

    public FTEStepNPCSpeak(FTEMask.Position position, string word, bool blockAction = true, int wordIndex = 0)
    {
        this.position = position;
        this.words = new List<string>() { word };
        this.blockAction = blockAction;
        this.wordIndex = wordIndex;
    }

    public FTEStepNPCSpeak(FTEMask.Position position, List<string> words, bool blockAction = true, int wordIndex = 0)
    {
        this.position = position;
        this.words = words;
        this.blockAction = blockAction;
        this.wordIndex = wordIndex;
    }

    public override IEnumerator Exec()
    {
        // A null or empty word list ends the step at once.
        if (this.words != null && this.words.Count > 0)
        {
            foreach (var word in this.words)
            {
                SingleInstanceComponent<FTEMask>.Get().NPCSpeak(position, word, this.wordIndex);
                while (SingleInstanceComponent<FTEMask>.Get().IsSpeaking)
                {
                    yield return null;
                }
                if (blockAction)
                {
                    SetWaitEventId(EventId.FTEClick);
                    yield return WaitEventId();
                    // If typing is still active after the click, that click completes the typing
                    // and a second click is needed to move on.
                    if (SingleInstanceComponent<FTEMask>.Get().typing != null
                        && SingleInstanceComponent<FTEMask>.Get().typing.isActive)
                    {
                        SingleInstanceComponent<FTEMask>.Get().typing.Finish();
                        SetWaitEventId(EventId.FTEClick);
                        yield return WaitEventId();
                    }
                }
                else
                {
                    yield break;
                }
            }
        }
    }
}
