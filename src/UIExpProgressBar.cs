/*
 * Shows experience gain on two stacked progress bars, where maxExpList[n] is the experience needed
 * to leave level n. Init records the starting level and experience and draws them on the back bar.
 * Each SetExp adds experience to that start and walks forward through the thresholds. It then
 * exposes the result as DeltaLevel, RemainExp and MaxExp. When HideEnd is set, the change
 * callbacks show or hide the sliced end caps as the bars fill.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIExpProgressBar : MonoBehaviour
{
    public UIProgressBar backProgress;
    public UIProgressBar foreProgress;

    public UISprite spriteBack;
    public UISprite spriteFore;

    private int currentLevel;
    private int currentExp;
    private List<int> maxExpList;

    private int totalDeltaExp;
    public bool HideEnd;

    void Awake()
    {
        spriteBack.type = UIBasicSprite.Type.Advanced;
        spriteBack.leftType = UIBasicSprite.AdvancedType.Sliced;
        spriteBack.rightType = UIBasicSprite.AdvancedType.Sliced;

        spriteFore.type = UIBasicSprite.Type.Advanced;
        spriteFore.leftType = UIBasicSprite.AdvancedType.Sliced;
        spriteFore.rightType = UIBasicSprite.AdvancedType.Sliced;

        // Registered once here, so Init and SetExp only need to assign bar values for the caps to
        // follow.
        backProgress.onChange.Add(new EventDelegate(OnBackChange));
        foreProgress.onChange.Add(new EventDelegate(OnForeChange));
    }

    public void Init(int level, int exp, List<int> maxExpList)
    {
        // A level equal to the list length is allowed and is treated below as the last level.
        if (level > maxExpList.Count)
        {
            DebugLogger.LogError("Progress level overflow.", DebuggerType.GUI);
            return;
        }
        this.currentLevel = level;
        this.currentExp = exp;
        this.maxExpList = maxExpList;

        // Until SetExp is called, the target total is just the starting experience.
        totalDeltaExp = currentExp;
        DeltaLevel = 0;

        RemainExp = currentExp;
        
        if (currentLevel < maxExpList.Count)
        {
            MaxExp = maxExpList[level];
        }
        else
        {
            MaxExp = maxExpList[level - 1];
        }

        backProgress.value = (currentExp * 1.0f) / MaxExp;
        foreProgress.value = 0;
    }

    public void SetExp(int exp)
    {
        if (exp < 0)
        {
            DebugLogger.LogError("Delta exp must be > 0", DebuggerType.GUI);
            return;
        }
        // The amount is added to the experience given to Init, not to the last SetExp, so repeated
        // calls do not accumulate.
        totalDeltaExp = currentExp + exp;

        UpdateExp();
    }

    private void UpdateExp()
    {
        int level = currentLevel;

        RemainExp = totalDeltaExp;

        // Take level 1 with 50 exp and the list [0,100,200,400,1000]. SetExp(100) gives 150, which
        // passes the 100 threshold and leaves 50 at level 2, then stops below 200. The result is
        // DeltaLevel 1, MaxExp 200 and a fore bar of 0.25.
        while (level < maxExpList.Count)
        {
            int deltaMaxExp = maxExpList[level];
            if (RemainExp >= deltaMaxExp)
            {
                // On the last level the threshold is counted but not subtracted, so leftover
                // experience keeps accumulating there.
                if (level != maxExpList.Count - 1)
                {
                    RemainExp -= deltaMaxExp; 
                }
                level++;
            }
            else
            {
                break;
            }
        }
        DeltaLevel = level - currentLevel;

        if (level < maxExpList.Count)
        {
            MaxExp = maxExpList[level];
        }
        else
        {
            MaxExp = maxExpList[level - 1];
        }

        // After a level-up the back bar empties and only the progress in the new level shows.
        // Otherwise the fore bar, which includes the starting experience, reaches past the back
        // bar.
        if (DeltaLevel > 0)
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

    void OnBackChange()
    {
        if (HideEnd)
        {
            // With HideEnd, the back bar's right cap shows only when the bar is at 0.99 or more.
            spriteBack.rightType = (backProgress.value >= 0.99f ? UIBasicSprite.AdvancedType.Sliced : UIBasicSprite.AdvancedType.Invisible);
        }
        
    }

    void OnForeChange()
    {
        if (HideEnd)
        {
            // The fore bar's left cap shows only while the back bar is at 0.01 or less; its right
            // cap shows only when the fore bar itself is at 0.99 or more.
            spriteFore.leftType = (backProgress.value <= 0.01f ? UIBasicSprite.AdvancedType.Sliced : UIBasicSprite.AdvancedType.Invisible);
            spriteFore.rightType = (foreProgress.value >= 0.99f ? UIBasicSprite.AdvancedType.Sliced : UIBasicSprite.AdvancedType.Invisible);
        }

    }
}
