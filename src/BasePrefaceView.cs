using UnityEngine;

/// <summary>
/// Default preface of a building info view (prefab "BasePrefaceView"): no content of its own.
/// </summary>
public class BasePrefaceView : MonoBehaviour, IBuildingPrefaceView
{
}
