/*
 * Guide dialog with create and join buttons. Init clears spineRoot and adds the "Spine_fanny"
 * prefab under it, and OnDestroy unloads that resource if spineRoot has any child.
 */
using UnityEngine;

public class AllianceGuideView: GUIDialog
{
	public UILabel lblTitle;
	public UILabel lblDesc1;
	public UILabel lblDesc2;
	public UILabel lblDesc3;
	public UILabel lblDesc4;
	public UILabel lblDesc5;

	public UILabel lblCreate;
	public UILabel lblJoin;

	public UIButton btnCreate;
	public UIButton btnJoin;

	public GameObject spineRoot;

	public void Init()
	{
		Utils.DestroyAllChildren(spineRoot);
		Utils.AddPrefab(this, "Spine_fanny", spineRoot, Vector3.zero, delegate(GameObject spine) {

		});
	}

	void OnDestroy()
	{
		if (spineRoot.transform.childCount > 0)
		{
			App.ResMgr.Unload("Spine_fanny", typeof(GameObject));
		}
	}
}
