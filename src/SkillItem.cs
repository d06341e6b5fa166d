/*
 * Fills a skill row's icon, name, level and description, then resizes its anchor to fit the
 * description. Locked skills get a grey icon, the locked color and a hidden level label.
 * Description placeholders come from effect values, or else buff values, in fixed-point format.
 * GetHeight reports the height set by the last SetData call.
 */
using UnityEngine;

public class SkillItem : MonoBehaviour {
	public Color colorLocked;

	public Color colorValueUnlocked;
	public Color colorDescUnlocked;

	public UISprite skillIcon;

	public UILabel skillName;

	public UILabel skillDesc;

	public UILabel skillLevel;

	public UIAtlas grayAtlas;

	public GUIAnchor itemAnchor;
	public float minHeight = 135;
	public float bottomGap = 10;

	private float currHeight = 135;

	public void SetData(SkillFinalInfo skill, bool isUnlock){
		skillIcon.spriteName = skill.skillIcon;
		skillName.text = DI18n.T("general_skill." + skill.skillName + ".name");
		skillLevel.text = "Lv " + skill.level;

		skillIcon.isGreyColor = !isUnlock;
		if(!isUnlock){
			skillName.color = colorLocked;
			skillLevel.color = colorLocked;
			skillLevel.gameObject.SetActive(false);
		}

		if(skill.effectInfoList != null){
			int count = skill.effectInfoList.Count;

			Tupple<string, string, Color>[] values = new Tupple<string, string, Color>[count];

			float div;

			for (int i = 0; i < count; i++) {
				// Percent-type effect values are multiplied by 100 for display, so 0.25 shows as
				// 25.00; other types keep their value.
				div = (int)skill.effectInfoList[i].valueType == (int)TSkillEffectTargetValueType.Percent? 100: 1;

				// Keys run skill_value, skill_value2, skill_value3, so the first entry has no
				// number suffix.
				values[i] = new Tupple<string, string, Color>("skill_value" + (i == 0? string.Empty : (i + 1).ToString()), string.Format("{0:F}", skill.effectInfoList[i].value * div),  isUnlock? colorValueUnlocked : colorLocked);
			}

			skillDesc.text = Utils.DI18N_NGUIStringWithColors("general_skill." + skill.skillName.ToLower() + ".desc",  isUnlock? colorDescUnlocked : colorLocked , values);
		}
		else if (skill.buffInfoList != null){
			int count = skill.buffInfoList.Count;

			Tupple<string, string, Color>[] values = new Tupple<string, string, Color>[count];
			for (int i = 0; i < count; i++) {
				values[i] = new Tupple<string, string, Color>("buff_value" + (i == 0? string.Empty : (i + 1).ToString()), string.Format("{0:F}", skill.buffInfoList[i].buffValue * 100), isUnlock? colorValueUnlocked : colorLocked);
			}

			skillDesc.text = Utils.DI18N_NGUIStringWithColors("general_skill." + skill.skillName.ToLower() + ".desc",  isUnlock? colorDescUnlocked : colorLocked , values);
		}


		Vector3 pos = skillDesc.transform.localPosition;


		// Distance from the row's top to below the description plus bottomGap; e.g. y -40, height
		// 80, gap 10 gives 130, so minHeight 135 wins.
		float h = Mathf.Abs(pos.y - skillDesc.height - bottomGap);
		if(h<= minHeight){
			currHeight = minHeight;
		}
		else if(h > minHeight) {
			currHeight = h;
		}

		// Layout is redone only when the height changes.
		if(itemAnchor.Height != currHeight){
			itemAnchor.Height = currHeight;
			
			itemAnchor.SetDirty();
			
			itemAnchor.ForceUpdateLayouts(false);
			itemAnchor.UpdateToAnchor();
		}
	}

	public float GetHeight() {
		return currHeight;
	}

}
