/*
 * Interactive test for UIExpProgressBarAcc: it initialises the bar from inspector values, then
 * left clicks add deltaExp and right clicks subtract it, each time pushing the running total to
 * SetExp and refreshing the remaining/max and level labels.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExpProgressBarTest : MonoBehaviour {
    public UIExpProgressBarAcc progress;
    public UILabel labelLevel, labelExp;

    public int[] expList;
    public int originLevel, originExp;
    public int deltaExp;
    /// <summary>
    /// Running total sent to SetExp; starts at zero and is not clamped by this script.
    /// </summary>
    int currentExp;

    void Awake() {
        var expLevelList = new List<int>(expList);
        progress.Init(originLevel, originExp, expLevelList);
        labelExp.text = progress.RemainExp.ToString() + "/" + progress.MaxExp.ToString();
        labelLevel.text = progress.DeltaLevel.ToString();
    }

    void Update () {
        if (Input.GetMouseButtonDown(0)) {
            currentExp += deltaExp;
            progress.SetExp(currentExp, true);
            labelExp.text = progress.RemainExp.ToString() + "/" + progress.MaxExp.ToString();
            labelLevel.text = progress.DeltaLevel.ToString();
        }

        if (Input.GetMouseButtonDown(1)) {
            currentExp -= deltaExp;
            progress.SetExp(currentExp, true);
            labelExp.text = progress.RemainExp.ToString() + "/" + progress.MaxExp.ToString();
            labelLevel.text = progress.DeltaLevel.ToString();
        }
	}
}
