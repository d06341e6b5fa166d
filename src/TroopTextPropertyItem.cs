/*
 * Shows one name and value pair; SetData overwrites both label texts.
 */
using UnityEngine;

public class TroopTextPropertyItem : MonoBehaviour
{
	public UILabel lblPropName;
	public UILabel lblPropValue;

	public void SetData(string propName, string propVal)
	{
		lblPropName.text = propName;
		lblPropValue.text = propVal;
	}
}
