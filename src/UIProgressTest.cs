/*
 * Test driver that builds a five-entry threshold list and initialises the first UIExpProgressBar
 * found in the scene. A left click adds deltaExp to a running total and a right click subtracts
 * it; the total is then passed to SetExp. The first UILabel found shows the bar's remaining and
 * maximum experience.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIProgressTest : MonoBehaviour
{
    public int originLevel;
    public int originExp;
    public int deltaExp;

    private UIExpProgressBar progressExp;
    private UILabel labelExp;
    private int totalExp;

    void Awake()
    {
        List<int> levels = new List<int>();
        levels.Add(0);
        levels.Add(100);
        levels.Add(200);
        levels.Add(400);
        levels.Add(1000);

        progressExp = FindObjectOfType<UIExpProgressBar>();
        progressExp.Init(originLevel, originExp, levels);
        labelExp = FindObjectOfType<UILabel>();
        // levels[originLevel] is the threshold of the starting level, the same value Init uses as
        // MaxExp below the last level.
        labelExp.text = originExp.ToString() + "/" + levels[originLevel].ToString();
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            UpdateExp(true);
        }

        if (Input.GetMouseButtonDown(1))
        {
            UpdateExp(false);
        }
    }

    private void UpdateExp(bool isAdd)
    {
        if (isAdd)
        {
            totalExp += deltaExp;
        }
        else
        {
            totalExp -= deltaExp;
        }
        // totalExp is measured from originExp, because SetExp adds it to the Init experience. A
        // negative total is rejected with an error, and the label then shows the bar's previous
        // values.
        progressExp.SetExp(totalExp);

        labelExp.text = progressExp.RemainExp.ToString() + "/" + progressExp.MaxExp.ToString();

    }
}
