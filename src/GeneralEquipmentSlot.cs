/*
 * Shows one equipment slot as locked, empty (optionally with a can-wear hint), or filled with an
 * equipment's icon, quality color, level and stars. ShowLockstate, ShowNullStatue and SetData each
 * switch the same itemRoot, lockIcon and canWearTip objects and overwrite mEquipment and
 * mPosition, so the last call decides the state. SetData lays the visible stars on an arc of
 * radius 55 below the slot center, symmetric around the bottom point.
 */
using UnityEngine;
using System.Collections.Generic;
using proto_structs;
public class GeneralEquipmentSlot : MonoBehaviour
{
	private const float radius = 55.0f;
	public GameObject lockIcon;
	public GameObject selectFlag;
	public GameObject canWearTip;

	public GameObject itemRoot;
	public CircleSprite equipmentIcon;
	public UISprite qualityIcon;
	public List<UISprite> stars;
	public UILabel labelLevel;

	public Equipment mEquipment { get; set; }
	float starAngle = Mathf.PI / 180 * 25;		//每颗星之间的夹角
	int maxStar = 5;								//最大星数
	string starNormal = "icon_equipmentstar_L_silver";
	string starGood = "icon_equipmentstar_L";
	private int mPosition;
	public  bool isLocked;
	bool isSelect;

	public int GetPosition()
	{
		return mPosition;
	}

	public void Init ()
	{
		SetSelect ( false );
	}

	public void ShowLockstate()
	{
		isLocked = true;
		mEquipment = null;
		// A locked slot reports position 0 from GetPosition.
		mPosition = 0;
		canWearTip.gameObject.SetActive ( false );
		Utils.SetActive ( itemRoot, false );
		Utils.SetActive ( lockIcon, true);
	}

	public void ShowNullStatue(int position, bool hasEquipmentCanWear = false )
	{
		mEquipment = null;
		mPosition = position;
		canWearTip.gameObject.SetActive ( hasEquipmentCanWear );
		Utils.SetActive (itemRoot, false);
		Utils.SetActive ( lockIcon, false);
	}

	public void SetData ( Equipment equipment )
	{
		mEquipment = equipment;
		mPosition = (int)equipment.position;
		canWearTip.gameObject.SetActive( false );
		Utils.SetActive ( itemRoot, true );
		Utils.SetActive ( lockIcon, false);
		equipmentIcon.spriteName = EquipmentProxy.GetEquipmentIconName(equipment.quality, equipment.position);
		qualityIcon.color = Utils.getQualityColor(equipment.quality);
		labelLevel.text = equipment.level.ToString();

		//初始化星星背景板
		for(int i = 0; i < stars.Count; i++)
		{
			// All stars are hidden first so stars left on by an earlier, higher count do not stay
			// visible.
			Utils.SetActive(stars[i].gameObject, false);
		}

		//计算设置星星

		//这是正常模式，一行显示一圈
		int realStarCount = equipment.star > maxStar ? maxStar : equipment.star;
		// At most maxStar stars are shown, so stars must hold at least maxStar entries.
		for(int i = 0; i < realStarCount; i++)
		{
			Utils.SetActive(stars[i].gameObject, true);
		}
		
		//当星星大于最大星星时，一行显示两圈
		if(equipment.star > maxStar)
		{
			//大于第一圈的星星数
			int superCount = equipment.star - maxStar;
			
			// Stars above maxStar are shown by recoloring rather than adding: with 7 stars, 5 are
			// visible, the first 2 use starGood and the other 3 starNormal.
			for(int i = 0; i < maxStar; i ++)
			{
				//大于第一圈的星星要改为金星星
				if(i < superCount)
				{
					stars[i].spriteName = starGood;
				}
				//保持原样
				else
				{
					stars[i].spriteName = starNormal;
				}
			}
		}
		else
		{
			for(int i = 0; i < equipment.star; i ++)
			{
				stars[i].spriteName = starNormal;
			}
		}

		//当星星数为奇数时设置坐标
		if(realStarCount > 0 && realStarCount % 2 != 0)
		{
			//首先将中间的一颗星星的坐标设置好
			int index = (realStarCount + 1 ) / 2;
			// Odd count, e.g. 3: index is 2, stars[1] sits at the bottom (0,-55), and the loop
			// puts stars[2] at 25 degrees, about (23.2,-49.8), mirrored by stars[0] at
			// (-23.2,-49.8).
			stars[index - 1].transform.localPosition = new Vector3(0, -radius, 0);

			//然后设置两侧星星
			for(int i = index + 1 ; i <= realStarCount; i ++)
			{
				//以中间那颗星星为圆心计算一侧星星的坐标
				float dx = radius * Mathf.Sin(starAngle * (i - index));
				float dy = radius * Mathf.Cos(starAngle * (i - index));
				stars[i - 1].transform.localPosition = new Vector3(dx, -dy, 0);
				
				//设置另一侧星星的坐标，位置刚好相反
				stars[realStarCount - i].transform.localPosition = new Vector3(-dx, -dy, 0);
			}
			
		}
		
		//当星星数为偶数时设置坐标
		if(realStarCount > 0 && realStarCount % 2 == 0)
		{
			//找到中间两颗星星，以中间两颗星星的中点为圆心依次设置星星的坐标
			int index = realStarCount / 2;
			
			// Even count, e.g. 2: no star sits at the bottom; the pair is offset by half a step,
			// 12.5 degrees, so stars[0] goes to about (-11.9,-53.7) and stars[1] to (11.9,-53.7).
			for(int i = index; i > 0; i --)
			{
				//首先计算左侧星星的坐标
				float dx = radius * Mathf.Sin(starAngle * (0.5f + index - i));
				float dy = radius * Mathf.Cos(starAngle * (0.5f + index - i));
				stars[i - 1].transform.localPosition = new Vector3(-dx, -dy , 0);
				
				//然后计算右侧星星的坐标
				stars[realStarCount - i].transform.localPosition = new Vector3(dx, -dy, 0);
			}
			
		}
	}

	public void SetSelect(bool isSelect)
	{
		this.isSelect = isSelect;
		Utils.SetActive(selectFlag, isSelect);
	}
}
