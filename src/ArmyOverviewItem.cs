/*
 * Drives one row of a troop-transport picker, where a slider, a count label and plus/minus buttons
 * all edit a single chosen count for one troop type. SetData fills the row from a TroopVO and the
 * parent dialog's transport cap, then hooks up the slider, the clicks and the long presses. Each
 * edit updates cntBeforeChange and reports the new count to parentDialog.OnSliderValueChanged with
 * this row's index. It calls parentDialog.ChangeTimeAction only when the count leaves zero or
 * lands on zero. The slider position is kept as count divided by maxLoad.
 */
using UnityEngine;


public class ArmyOverviewItem : MonoBehaviour
{
    public LoadTexture texTroop;

    public GameObject troopItemParent;

    public UISlider UISlider;
    public UILabel lblValue;
    public UIButton btnAdd;
    public UIButton btnSub;

    public AllianceTransporSoldierDialog parentDialog;
    public TroopItem troopItemTemplate;
    [HideInInspector]
    private int index;
    [HideInInspector]
    public long maxLoad;

    private TroopItem mTroopItem;
    private TroopVO mVO;
    private long cntBeforeChange = 0;
    public void SetData(TroopVO vo, long choseCnt, int ind)
    {
        cntBeforeChange = choseCnt;
        maxLoad = parentDialog.maxTransCnt;
        mVO = vo;
        texTroop.spriteName = vo.textureName;
        index = ind;

        if (mTroopItem == null)
        {
            var ci = Utils.AddPrefab(troopItemTemplate.gameObject, troopItemParent, Vector3.zero);
            mTroopItem = ci.GetComponent<TroopItem>();
        }
        mTroopItem.SetData(vo.troopName, vo.troopLevel);

        // maxLoad becomes the smaller of the dialog's cap and the troops not in a team; for
        // example, a cap of 500 with ownCount 300 and inTeamCount 100 gives 200.
        maxLoad = maxLoad > (long)(vo.ownCount - vo.inTeamCount) ? (long)(vo.ownCount - vo.inTeamCount) : maxLoad;
        lblValue.text = choseCnt.ToString();
        // A zero count sets the slider straight to 0; otherwise the fraction is used, so 50 of 200
        // gives 0.25.
        if (cntBeforeChange == 0)
        {
            this.UISlider.value = (float)0;
        }
        else
        {
            this.UISlider.value = (float)cntBeforeChange / (float)maxLoad;
        }
        EventDelegate.Add(UISlider.onChange, OnValueChangeAction);
        EventDelegate.Add(btnAdd.onClick, OnAddCount);
        EventDelegate.Add(btnSub.onClick, OnMinusCount);
        btnAdd.GetComponent<UILongPressButton>().OnLongPress = OnLongClickAdd;
        btnSub.GetComponent<UILongPressButton>().OnLongPress = OnLongClickMinus;
    }

    void OnValueChangeAction()
    {
        // Maps the slider position back to a count, truncating it: 0.25 with maxLoad 200 gives 50,
        // and 0.999 gives 199.
        float temp = UISlider.value * maxLoad;
        var choseNum = (long)temp;
        lblValue.text = choseNum.ToString();
        parentDialog.OnSliderValueChanged(choseNum, index);
        // The time is recalculated only when the count moves off zero, onto zero, or stays at
        // zero, not on every nonzero change.
        if (cntBeforeChange == 0 || choseNum == 0)
        {
            parentDialog.ChangeTimeAction();
        }
        // Stored so that the next edit can tell whether it starts from zero.
        cntBeforeChange = choseNum;
    }

    public void OnMinusCount()
    {
        long onClickBefore = cntBeforeChange;
        // Decrements and clamps at zero, while onClickBefore keeps the old value for the zero
        // check below.
        cntBeforeChange = (long)Mathf.Max(--cntBeforeChange, 0);
        parentDialog.OnSliderValueChanged(cntBeforeChange, index);
        // True when the old count was 1 or less, so this press leaves the count at zero.
        if (--onClickBefore <= 0)
        {
            parentDialog.ChangeTimeAction();
        }

        if (cntBeforeChange == 0)
        {
            this.UISlider.value = (float)0;
        }
        else
        {
            this.UISlider.value = (float)cntBeforeChange / (float)maxLoad;
        }
    }


    public void OnAddCount()
    {
        long onClickBefore = cntBeforeChange;
        // Increments and clamps at maxLoad, so a count already at 200 of 200 stays at 200.
        cntBeforeChange = (long)Mathf.Min(++cntBeforeChange, maxLoad);
        parentDialog.OnSliderValueChanged(cntBeforeChange, index);
        // An old count of zero means this press moves the row off zero.
        if (onClickBefore <= 0)
        {
            parentDialog.ChangeTimeAction();
        }
        this.UISlider.value = (float)cntBeforeChange / (float)maxLoad;
    }

    /// <summary>
    /// Only a call with isPressed true adds one; a false call does nothing.
    /// </summary>
    public void OnLongClickAdd(bool isPressed)
    {
        if (isPressed)
            OnAddCount();
    }

    public void OnLongClickMinus(bool isPressed)
    {
        if (isPressed)
            OnMinusCount();
    }

}
