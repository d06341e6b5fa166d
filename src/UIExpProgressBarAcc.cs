/*
 * Animated experience bar where accExpList holds cumulative totals. Init stores the start level
 * and experience and draws them on the back bar. SetExp computes a target total and either jumps
 * to it through UpdateExp or lets Update step towards it each frame. Every step goes through
 * UpdateExp, which finds the level and bar fractions. CallbackAnimEnds fires once the target is
 * reached on either path, and Reset makes the next animation start from the Init total.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIExpProgressBarAcc : MonoBehaviour
{
    public System.Action CallbackAnimEnds;

    public UIProgressBar backProgress;
    public UIProgressBar foreProgress;
    public UISprite spriteBack;
    public UISprite spriteFore;

    public float AnimInterval = 0.5f;

    private int currentLevel;
    private int currentExp;
    private int currentTotalExp;

    private List<int> accExpList;

    private int totalTargetExp;

    void Awake()
    {
        spriteBack.type = UIBasicSprite.Type.Advanced;
        spriteBack.leftType = UIBasicSprite.AdvancedType.Sliced;
        spriteBack.rightType = UIBasicSprite.AdvancedType.Sliced;

        spriteFore.type = UIBasicSprite.Type.Advanced;
        spriteFore.leftType = UIBasicSprite.AdvancedType.Sliced;
        spriteFore.rightType = UIBasicSprite.AdvancedType.Sliced;
    }

    public void Init(int level, int exp, List<int> accExpList)
    {
        if (level > accExpList.Count)
        {
            DebugLogger.LogError("Progress level overflow.", DebuggerType.GUI);
            return;
        }
        this.currentLevel = level;	
        this.currentExp = exp;
        // Absolute total at the start: the cumulative value at index level-1 plus the experience
        // into the level.
        this.currentTotalExp = accExpList[level - 1] + exp;
        this.accExpList = accExpList;

        DeltaLevel = 0;

        RemainExp = currentExp;

        // Span used for the current level. With [0,100,300,600], level 2 gives 100 - 0 = 100.
        if (currentLevel > 1)
        {
            MaxExp = accExpList[currentLevel - 1] - accExpList[currentLevel - 2];
        }
        else
        {
            MaxExp = accExpList[currentLevel - 1];
        }

        backProgress.value = (currentExp * 1.0f) / MaxExp;
        foreProgress.value = 0;
    }

    /// <summary>
    /// Start an anim with target exp
    /// </summary>
    /// <param name="exp"></param>
    /// <param name="animEnabled">If not enabled, push the bar to target exp num</param>
    public void SetExp(int exp, bool animEnabled = true)
    {
        if (exp < 0)
        {
            DebugLogger.LogError("Delta exp must be > 0", DebuggerType.GUI);
            return;
        }

        // As with currentTotalExp, the target is measured from the Init experience, so successive
        // calls do not add up. At level 1 both branches read accExpList[0].
        if (currentLevel > 1)
        {
            totalTargetExp = accExpList[currentLevel - 1] + currentExp + exp;
        }
        else
        {
            totalTargetExp = accExpList[0] + currentExp + exp;
        }

        // Without animation the bars are set to the target in one call and the callback fires at
        // once.
        if (!animEnabled || AnimInterval <= 0)
        {
            // push immiadately
            UpdateExp(totalTargetExp);
            CallbackAnimEnds();
        }
        else
        {
            // play anim
            PlayAnim();
        }
    }

    public void Reset()
    {
        // Clearing this makes the next PlayAnim start from currentTotalExp rather than from the
        // previous target.
        animTargetExp = 0;
    }

    private void UpdateExp(int deltaExp)
    {
        // This default covers totals at or past the last cumulative value. Otherwise the loop
        // picks the first entry the total is below, or level 1 for a total of 0. With
        // [0,100,300,600], 250 gives level 3, RemainExp 250 - 100 = 150 and MaxExp 300 - 100 =
        // 200.
        int level = accExpList.Count + 1;
        for(int i = 1; i <= accExpList.Count; i++)
        {
            int accExp = accExpList[i - 1];
            if (deltaExp == 0 || deltaExp < accExp)
            {
                level = i;
                break;
            }
        }

        // A total past the end, such as 700 with the list above, gives level 5, RemainExp 100 and
        // MaxExp 300, and both bars are drawn full.
        if (level > accExpList.Count)
        {
            RemainExp = deltaExp - accExpList[accExpList.Count - 1];
            MaxExp = accExpList[accExpList.Count - 1] - accExpList[accExpList.Count - 2];
            DeltaLevel = level - 1 - currentLevel;
        }
        else if (level > 1)
        {
            RemainExp = deltaExp - accExpList[level - 2];
            MaxExp = accExpList[level - 1] - accExpList[level - 2];
            // Clamped at 0 so that totals below the starting level report no level change.
            DeltaLevel = Mathf.Max(level - 1 - currentLevel, 0);
        }
        else
        {
            // Level 1 is reached only for a total of 0 or one below accExpList[0]; its span is
            // read from accExpList[1].
            RemainExp = deltaExp;
            MaxExp = accExpList[1];
            DeltaLevel = 0;
        }

        if (level > accExpList.Count)
        {
            backProgress.value = 1;
            foreProgress.value = 1;
        }
        else if (DeltaLevel > 0)
        {
            backProgress.value = 0;
            foreProgress.value = RemainExp * 1.0f / MaxExp;
        }
        else
        {
            backProgress.value = (currentExp * 1.0f) / MaxExp;
            foreProgress.value = RemainExp * 1.0f / MaxExp;
        }
    }

    public int DeltaLevel { get; private set; }

    public int RemainExp { get; private set; }

    public int MaxExp { get; private set; }

    /// <summary>
    /// Animation state: animExp is the total being drawn, animTargetExp the latest target and
    /// animExpStep the change per Update call.
    /// </summary>
    private bool isPlaying = false;

    private int animExp;
    private int animTargetExp;

    private int animExpStep;

    private void PlayAnim()
    {
        isPlaying = true;

        // A positive earlier target means a new SetExp continues from where the last animation was
        // heading, not from the Init total.
        if(animTargetExp > 0)
        {
            animExp = animTargetExp;
        }
        else
        {
            animExp = currentTotalExp;
        }
        animTargetExp = totalTargetExp;
        // The step assumes 30 calls per second. A gap of 150 with AnimInterval 0.5 gives 150 / 15
        // = 10 per call, so it finishes after 15 Update calls whatever the frame rate.
        animExpStep = Mathf.RoundToInt((animTargetExp - animExp)/(AnimInterval*30));
    }

    /// <summary>
    /// Anim is not frame-fixed.
    /// </summary>
    void Update()
    {
        if (isPlaying)
        {
            // A gap too small to round to a non-zero step applies the target at once.
            if (animExpStep == 0)
            {
                isPlaying = false;
                animExp = animTargetExp;
                UpdateExp(animExp);
                CallbackAnimEnds();
            }
            // Overshoot in either direction is snapped back to the target before the final
            // UpdateExp and the callback.
            animExp += animExpStep;
            // check exp
            if ((animExpStep > 0 && animExp >= animTargetExp)
                || (animExpStep < 0 && animExp <= animTargetExp))
            {
                // anim ends
                animExp = animTargetExp;
                isPlaying = false;   
                UpdateExp(animExp);
                CallbackAnimEnds();
            }
            else
            {
                UpdateExp(animExp);
            }
        }
    }
}
