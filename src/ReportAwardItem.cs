/*
 * Shows one reward slot, creating its DropItem from the given prefab on first use and reusing it
 * for later data.
 */
using UnityEngine;

public class ReportAwardItem : MonoBehaviour {
	
	public GameObject sprBg; 
	public GameObject itemRoot;
	
	private DropItem dropItem;
	
	public void SetData(DropItemVO vo, GameObject dropItemPrefab = null) {
        // When there is no item yet and no prefab, the method returns before updating anything,
        // including the background.
        if(dropItem == null){
			if(dropItemPrefab == null){
				return;
			}
			GameObject go = (GameObject) Instantiate(dropItemPrefab);
			dropItem = go.GetComponent<DropItem>();
			
			go.SetActive(true);
			Utils.AddChildAndReset(itemRoot, go, false, true);
		}
		if(dropItem != null){
			dropItem.SetData(vo);
		}	
		sprBg.SetActive(vo.count <= 0);
	}
}
