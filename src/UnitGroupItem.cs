/*
 * Fills one unit row with a general, a troop and crit, dodge, damage and taken-damage counts,
 * mirrored left or right depending on whether the unit attacked. SetData is the only entry point.
 * It hides the row when either unit info is missing, creates the troop widget and hooks the
 * general click handler on first use, then parses the troop id from the unit name and places the
 * anchors. The click handler reads mOrgInfo and allianceBossId when clicked, so later SetData
 * calls and changes to allianceBossId take effect without rewiring.
 */
using UnityEngine;
using proto_structs;

public class UnitGroupItem : MonoBehaviour
{
	private GeneralItem generalItem;
	private TroopItem troopItem;
	public GameObject generalItemAnchor;
	public GameObject troopItemAnchor;
	public UILabel lblLost, lblFight;
	public UISprite sprBg;
	public GeneralItem generalInfo;
	public UILabel lbCrit, lbMiss, lbHurt, lbDamage;
	public Color colAttackTroopBg, colDefenceTroopBg, colAttackBg, colDefenceBg;
	public Vector2 critRightAnchorPos, critLeftAnchorPos, missRightAnchorPos, missLeftAnchorPos, damageRightAnchorPos, damageLeftAnchorPos,
					hurtRightANchorPos, hurtLeftAnchorPos;
	public GUIAnchor critAnchor, missAnchor, hurtAnchor, damageAnchor;
	public GameObject troopItemTemplate, generalItemTemplate;

	/// <summary>
	/// Last unit info passed to SetData; the general click handler reads it.
	/// </summary>
	private UnitGroupInfo mOrgInfo;
	private UnitStatics mDetailInfo;
	/// <summary>
	/// When non-empty, the general detail dialog receives it together with the general.
	/// </summary>
	public string allianceBossId = string.Empty;

	public void SetData ( UnitGroupInfo orgInfo, UnitGroupInfo hurtInfo, UnitStatics detailInfo, bool isAttack, bool isShowBg )
	{
		mOrgInfo = orgInfo;
		mDetailInfo = detailInfo;

		// Background colour and visibility are set before the null check, so they apply even to an
		// empty row.
		sprBg.color = isAttack ? colAttackBg : colDefenceBg;
		Utils.SetActive ( sprBg.gameObject, isShowBg );

		// hurtInfo is only tested for null here and is not read anywhere else.
		if ( mOrgInfo == null || hurtInfo == null )
		{
			troopItemAnchor.SetActive ( false );
			generalItemAnchor.SetActive ( false );
			lbCrit.gameObject.SetActive ( false );
			lbMiss.gameObject.SetActive ( false );
			lbDamage.gameObject.SetActive ( false );
			lbHurt.gameObject.SetActive ( false );
			return;
		}

		troopItemAnchor.SetActive ( true );
		generalItemAnchor.SetActive ( true );
		lbCrit.gameObject.SetActive ( true );
		lbMiss.gameObject.SetActive ( true );
		lbDamage.gameObject.SetActive ( true );
		lbHurt.gameObject.SetActive ( true );

		// generalItem is the scene-assigned generalInfo, and it is wired only on the first call.
		if ( generalItem == null )
		{
			generalItem = generalInfo;
			UIEventListener.Get ( generalItem.gameObject ).onClick = ( GameObject go ) =>
			{
				General general = GeneralProxy.CreateGeneralByUnitGroupInfo ( mOrgInfo );
				if ( string.IsNullOrEmpty ( allianceBossId ) )
				{
					App.GUIMgr.OpenDialog(GUIDialogId.GeneralDetail, general);
				}
				else
				{
					object [] param = new object [ 2 ] { general, allianceBossId };
					App.GUIMgr.OpenDialog ( GUIDialogId.GeneralDetail, param );
				}
			};
		}
		// The troop widget is cloned from the template once and then reused; it is parented under
		// the anchor's first child, which must exist.
		if ( troopItem == null )
		{
			troopItem = ( Instantiate ( troopItemTemplate ) as GameObject ).GetComponent<TroopItem> ();
			Utils.AddChildAndReset ( troopItemAnchor.transform.GetChild ( 0 ).gameObject, troopItem.gameObject );
		}

		int quality = GDSKit.general_stats.GetInstance ( mOrgInfo.hero_name ).general_quality;
		generalItem.SetData ( mOrgInfo.hero_name, mOrgInfo.hero_level, quality, ( int ) mOrgInfo.hero_evolve );
		// troopID stays null when the name splits into more than two parts.
		string troopID = null;
		if ( orgInfo.unit_name.StartsWith ( "pve_" ) )
		{
			// Drops the four-character prefix and the last character: pve_abc1 has length 8, so
			// Substring(4, 3) gives abc. unit_level is left as received.
			troopID = orgInfo.unit_name.Substring ( 4, orgInfo.unit_name.Length - 5 );
		}
		else if(orgInfo.unit_name.Contains("_"))
		{
			// The second part splits into letters and a trailing number: x_archer3 gives troopID
			// archer and level 3. The text left after troopID's length must be a number, or
			// Convert.ToInt32 throws. The parsed level is written back into orgInfo.
			string[] info = orgInfo.unit_name.Split('_');
			if(info.Length == 2)
			{
				string troopLv = info[1];
				troopID = System.Text.RegularExpressions.Regex.Replace(troopLv, @"\d", string.Empty);
				orgInfo.unit_level = System.Convert.ToInt32(info[1].Substring(troopID.Length));
			}
		}
		else
		{
			troopID = mOrgInfo.unit_name;
		}
		troopItem.SetData ( troopID, mOrgInfo.unit_level );

		troopItem.SetBgColor(isAttack ? colAttackTroopBg : colDefenceTroopBg);

		// Reset to 0 so a null detail shows zeros rather than values from an earlier call.
		lbCrit.text = "0";
		lbHurt.text = "0";
		lbDamage.text = "0";
		lbMiss.text = "0";
		if ( mDetailInfo != null )
		{
			lbCrit.text = mDetailInfo.crit.ToString ();
			lbMiss.text = mDetailInfo.dodge.ToString ();
			lbDamage.text = mDetailInfo.damage.ToString ();
			lbHurt.text = mDetailInfo.takenDamage.ToString ();
		}

		// Attackers get general and troop anchored left with a positive x and the stat labels
		// anchored right. Mathf.Abs keeps the x distance and only sets its sign, so switching
		// sides on reuse keeps the same offset.
		if ( isAttack )
		{
			GUIAnchor generalGUIAnchor = generalItemAnchor.GetComponent<GUIAnchor> ();
			GUIAnchor troopGUIAnchor = troopItemAnchor.GetComponent<GUIAnchor> ();
			float posX = Mathf.Abs ( generalGUIAnchor.Position.x );
			float posY = generalGUIAnchor.Position.y;
			generalGUIAnchor.anchorType = GUIAnchor.AnchorType.Left;
			generalGUIAnchor.attachmentAnchorType = GUIAnchor.AnchorType.Left;
			generalGUIAnchor.Position = new Vector2 ( posX, posY );
			generalGUIAnchor.SetDirty();

			posX = Mathf.Abs ( troopGUIAnchor.Position.x );
			posY = troopGUIAnchor.Position.y;
			troopGUIAnchor.Position = new Vector2 ( posX, posY );
			troopGUIAnchor.anchorType = GUIAnchor.AnchorType.Left;
			troopGUIAnchor.attachmentAnchorType = GUIAnchor.AnchorType.Left;
			troopGUIAnchor.SetDirty();

			critAnchor.anchorType = GUIAnchor.AnchorType.Right;
			critAnchor.attachmentAnchorType = GUIAnchor.AnchorType.Right;
			critAnchor.Position = critRightAnchorPos;
			critAnchor.SetDirty();

			missAnchor.anchorType = GUIAnchor.AnchorType.Right;
			missAnchor.attachmentAnchorType = GUIAnchor.AnchorType.Right;
			missAnchor.Position = missRightAnchorPos;
			missAnchor.SetDirty();

			damageAnchor.anchorType = GUIAnchor.AnchorType.Right;
			damageAnchor.attachmentAnchorType = GUIAnchor.AnchorType.Right;
			damageAnchor.Position = damageRightAnchorPos;
			damageAnchor.SetDirty();

			hurtAnchor.anchorType = GUIAnchor.AnchorType.Right;
			hurtAnchor.attachmentAnchorType = GUIAnchor.AnchorType.Right;
			hurtAnchor.Position = hurtRightANchorPos;
		}
		else
		{
			// Mirror of the attack layout: general and troop anchor right with a negated x, and
			// the stat labels anchor left at their left positions.
			GUIAnchor generalGUIAnchor = generalItemAnchor.GetComponent<GUIAnchor> ();
			GUIAnchor troopGUIAnchor = troopItemAnchor.GetComponent<GUIAnchor> ();
			float posX = - Mathf.Abs ( generalGUIAnchor.Position.x );
			float posY = generalGUIAnchor.Position.y;
			generalGUIAnchor.anchorType = GUIAnchor.AnchorType.Right;
			generalGUIAnchor.attachmentAnchorType = GUIAnchor.AnchorType.Right;
			generalGUIAnchor.Position = new Vector2 ( posX, posY );
			generalGUIAnchor.SetDirty();

			posX = - Mathf.Abs ( troopGUIAnchor.Position.x );
			posY = troopGUIAnchor.Position.y;
			troopGUIAnchor.Position = new Vector2 ( posX, posY );
			troopGUIAnchor.anchorType = GUIAnchor.AnchorType.Right;
			troopGUIAnchor.attachmentAnchorType = GUIAnchor.AnchorType.Right;
			troopGUIAnchor.SetDirty();

			critAnchor.anchorType = GUIAnchor.AnchorType.Left;
			critAnchor.attachmentAnchorType = GUIAnchor.AnchorType.Left;
			critAnchor.Position = critLeftAnchorPos;
			critAnchor.SetDirty();

			missAnchor.anchorType = GUIAnchor.AnchorType.Left;
			missAnchor.attachmentAnchorType = GUIAnchor.AnchorType.Left;
			missAnchor.Position = missLeftAnchorPos;
			missAnchor.SetDirty();

			damageAnchor.anchorType = GUIAnchor.AnchorType.Left;
			damageAnchor.attachmentAnchorType = GUIAnchor.AnchorType.Left;
			damageAnchor.Position = damageLeftAnchorPos;
			damageAnchor.SetDirty();

			hurtAnchor.anchorType = GUIAnchor.AnchorType.Left;
			hurtAnchor.attachmentAnchorType = GUIAnchor.AnchorType.Left;
			hurtAnchor.Position = hurtLeftAnchorPos;
		}
	}
}
