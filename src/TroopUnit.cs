/*
 * Shows one troop type: its level sprite, a child TroopItem, a locked look and two glow effects.
 * Init must run before SetData, which forwards name and level to the TroopItem that Init creates.
 */
using UnityEngine;

public class TroopUnit : MonoBehaviour {

	public LoadTexture img;
	public UISprite sprLocked;
	public string troopName;
	public Color lockedCol;
	public GameObject troopItemParent;

	public int lv;
	public ulong count;
	public ulong curConfigCount;
	public bool isRecommended;
	public bool isLocked;

    private TroopItem mTroopItem;

    public GameObject troopItemTemplate;

    #region Init
    public void Init()
    {
        // The null check keeps repeated Init calls from adding a second TroopItem.
        if (mTroopItem == null)
        {
            mTroopItem = GameObject.Instantiate(troopItemTemplate).GetComponent<TroopItem>();
            Utils.AddChildAndReset(troopItemParent, mTroopItem.gameObject, true, true);
        }
    }


    void OnDestroy()
    {
        // Releases the TroopItem resource when this unit is destroyed.
        App.ResMgr.Unload("TroopItem", typeof(GameObject));
    }
    #endregion

    #region SetData
    public void SetData(string name, int troopLv, ulong troopCount)
	{
		// E.g. name "spear" and level 3 give sprite name "spear_3".
		img.spriteName = name + "_" + troopLv;
		troopName = name;
		lv = troopLv;
		count = troopCount;
		img.MarkAsChanged ();

		// Each SetData clears the recommended flag.
		isRecommended = false;

        mTroopItem.SetData(name, troopLv);
    }

	/// <summary>
	/// Marks the unit locked, shows the lock sprite and tints the image with lockedCol.
	/// </summary>
	public void SetLocked ()
	{
		isLocked = true;
		sprLocked.gameObject.SetActive (true);
		img.color = lockedCol;
	}
    #endregion

    #region LightEffect
    private GameObject normalEffect;
    private GameObject bigEffect;

    GameObject NormalLightEffect
    {

        get
        {
            // The bgLight child is found on first use and cached; BigLightEffect does the same for
            // bgLight_tuijian.
            if (normalEffect == null)
            {
                normalEffect = transform.FindChild("bgLight").gameObject;
            }
            return normalEffect;
        }
    }

    GameObject BigLightEffect
    {
        get
        {
            if (bigEffect == null)
            {
                bigEffect = transform.FindChild("bgLight_tuijian").gameObject;
            }
            return bigEffect;
        }
    }

    public void ShowNoralEffect(bool st)
    {
        GameObject eff = NormalLightEffect;
        if (eff != null)
        {
            eff.SetActive(st);
        }
    }

    public void ShowBigEffect(bool st)
    {
        GameObject eff = BigLightEffect;
        if (eff != null)
        {
            eff.SetActive(st);
        }
    }
    #endregion
}
