using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Switches between the game's scenes. A switch exits the current scene (SceneWillExit is posted
/// with its id as an int), loads the engine scene named after the new id, builds it from the
/// scene's own description (Scene.OnBeginLoadPrefab), enters it and posts SceneSwitched with the
/// new id and the switch param. CurrentSceneId names the scene being switched to from the start
/// of the switch; it is scn_loading before the first switch.
/// </summary>
public class SceneMgr : MonoBehaviour
{
    private Dictionary<SceneId, Type> _sceneTypes = new Dictionary<SceneId, Type>();
    private Scene _currentScene = null;

    public SceneId CurrentSceneId
    {
        get { return _currentScene == null ? SceneId.scn_loading : _currentScene.Id; }
    }

    public bool IsInCityScene
    {
        get { return CurrentSceneId == SceneId.scn_city; }
    }

    public bool IsInMapScene
    {
        get { return CurrentSceneId == SceneId.scn_map; }
    }

    public bool IsInOuterCityScene
    {
        get { return CurrentSceneId == SceneId.scn_outer_city; }
    }

    public bool IsInCityBattleScene
    {
        get { return CurrentSceneId == SceneId.scn_pvp_city; }
    }

    public bool IsInBattleScene
    {
        get
        {
            SceneId id = CurrentSceneId;
            return id == SceneId.scn_pvp_city || id == SceneId.scn_pve_wild
                || id == SceneId.scn_pvp_wild || id == SceneId.scn_pvp_arena;
        }
    }

    public void RegisterScene(SceneId sceneId, Type sceneType)
    {
        _sceneTypes[sceneId] = sceneType;
    }

    public void SwitchToScene(SceneId sceneId, object param = null)
    {
        StartCoroutine(SwitchCo(sceneId, param));
    }

    /// <summary>
    /// Forgets the current scene and any switch under way; the restart loads scn_loading itself.
    /// </summary>
    public void OnRestart()
    {
        StopAllCoroutines();
        _currentScene = null;
    }

    private IEnumerator SwitchCo(SceneId sceneId, object param)
    {
        Scene lastScene = _currentScene;
        if (lastScene != null)
        {
            lastScene.OnWillExit();
            App.EventMgr.Post(EventId.SceneWillExit, (int)lastScene.Id);
        }

        Scene scene = (Scene)Activator.CreateInstance(_sceneTypes[sceneId]);
        _currentScene = scene;
        scene.OnWillEnter(param);

        yield return Application.LoadLevelAsync(sceneId.ToString());

        if (lastScene != null)
        {
            lastScene.OnExited();
        }

        scene.OnBeginLoadPrefab();
        scene.OnEntered(param);

        Tupple<SceneId, object> switched = new Tupple<SceneId, object>();
        switched.Item1 = sceneId;
        switched.Item2 = param;
        App.EventMgr.Post(EventId.SceneSwitched, switched);
    }
}
