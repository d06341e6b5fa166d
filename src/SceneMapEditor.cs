/// <summary>
/// 地圖編輯場景
/// </summary>
public class SceneMapEditor : Scene
{
    /// <summary>
    /// While this scene is current, SceneMgr.CurrentSceneId and its Is...Scene checks read this id.
    /// </summary>
    public override SceneId Id
    {
        get { return SceneId.scn_mapeditor; }
    }
}
