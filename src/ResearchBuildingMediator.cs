/*
 * Shows a research effect on the research building while any research job exists. OnOpen finds or
 * creates a hidden "effect_root" child. Each heartbeat shows or hides that root by research job
 * count. The effect prefab is loaded into the root the first time a job is found while it is
 * empty.
 */
using UnityEngine;

public class ResearchBuildingMediator : CityBuildingMediator
{
	private const string RESEARCH_EFFECT_NAME = "ef_researchcenter_keyan";
	private GameObject researchEffectRoot;

	public ResearchBuildingMediator()
	{
	}

	public override void OnRegister()
	{
		base.OnRegister();

		AddListener(EventId.HeartBeat, OnHeartBeat);
	}

	public override void OnOpen(object param)
	{
		base.OnOpen(param);

		AttachResearchEffect();
	}

	public override void OnRemove()
	{
		base.OnRemove();

		// Unloads the effect resource only if an instance was attached under the root.
		if(researchEffectRoot.transform.childCount > 0)
			App.ResMgr.Unload(RESEARCH_EFFECT_NAME, typeof(GameObject));
	}

	void AttachResearchEffect()
	{
		researchEffectRoot = Utils.FindChild(View.gameObject, "effect_root");
		if(null == researchEffectRoot) 
		{
			researchEffectRoot = new GameObject("effect_root");
			Utils.AddChildAndReset(View.gameObject, researchEffectRoot);
		}

		// Starts hidden until a heartbeat finds a research job.
		Utils.SetActive(researchEffectRoot, false);
	}

	void OnHeartBeat(object param)
	{
		// Skips the heartbeat until OnOpen has created the root and the job proxy exists.
		if(null == researchEffectRoot || null == App.ProxyMgr || App.ProxyMgr.JobProxy == null)
			return;

		var jobList = App.ProxyMgr.JobProxy.GetJobsByType(JobVO.JobType.Research);
		// With no research jobs this hides the root and returns early.
		if(jobList.Count <= 0)
		{
			Utils.SetActive(researchEffectRoot, false);
			return;
		}

		// Loads asynchronously only while the root has no child. Once the instance is attached,
		// later heartbeats just toggle visibility.
		if(researchEffectRoot.transform.childCount == 0)
			App.ResMgr.LoadAsync<GameObject>(this, RESEARCH_EFFECT_NAME,
			delegate(GameObject prefab) 
			{
				GameObject go = GameObject.Instantiate(prefab) as GameObject;
				// The instance's own layer is read before parenting and applied again to it and
				// all its children afterwards.
				int layer = go.layer;
				Utils.AddChildAndReset(researchEffectRoot, go);
				go.SetLayerRec(layer);
			},
			delegate(string error) {
				Debug.LogError(error);
			});

		Utils.SetActive(researchEffectRoot, jobList.Count > 0);
	}

}
