/*
 * Describes a scene by name and the prefabs placed in it, each with position, Euler angles and
 * scale.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScenePrefabInfo
{
    public string prefabName;
    public Vector3 pos;
    public Vector3 eularAngles;
    public Vector3 scale;
}

public class SceneInfo
{
    public string sceneName;
    public List<ScenePrefabInfo> prefabList = new List<ScenePrefabInfo>();
}
