/*
 * Base for scenes, with empty virtual hooks for the enter and exit phases and a default step that
 * builds the scene's objects from a JSON layout.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;
public abstract class Scene
{
	public abstract SceneId Id { get; }


	protected Scene()
	{
	}
	
	public virtual void OnWillEnter(object param)
	{
	}

	public virtual void OnEntered(object param)
	{
	}

	public virtual void OnWillExit()
	{
	}

	public virtual void OnExited()
	{
	}

    public virtual void OnBeginLoadPrefab()
    {
        // The text asset named after the scene Id lists prefabs; each one is instantiated without
        // a parent, loses the "(Clone)" suffix Unity adds, and gets its stored local position,
        // rotation and scale.
        var txt = App.ResMgr.LoadSync<TextAsset>(Id.ToString());
        SceneInfo info = JsonConvert.DeserializeObject<SceneInfo>(txt.text);
        foreach (var p in info.prefabList)
        {
            var prefab = App.ResMgr.LoadSync<GameObject>(p.prefabName);
            var go = MonoBehaviour.Instantiate(prefab) as GameObject;
            go.name = go.name.Replace("(Clone)", string.Empty);
            go.transform.localPosition = p.pos;
            go.transform.localEulerAngles = p.eularAngles;
            go.transform.localScale = p.scale;
        }
    }
}
