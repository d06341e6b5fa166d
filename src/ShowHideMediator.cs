using UnityEngine;

/// <summary>
/// ShowHideMediator样板
/// </summary>
public class ShowHideMediator<T> : Mediator<T>, IShowHideMediator where T : Component {

    public ShowHideMediator() {
    }

    /// <summary>
    /// The report screens name their prefab and layer; GUIMgr's registration of the view places them.
    /// </summary>
    public ShowHideMediator(string uiName, UILayerType layerType) {
    }

    public void Show() {
        // The activeSelf guard means OnShow runs only on a real hidden-to-shown change, never
        // twice in a row.
        if (gameObject.activeSelf) {
            return;
        }
        Utils.SetActive(gameObject, true);
        OnShow();
    }

    public void Hide() {
        // Hiding an already inactive object returns early, so OnHide never fires twice.
        if (!gameObject.activeSelf) {
            return;
        }
        Utils.SetActive(gameObject, false);
        OnHide();
    }

    public virtual void OnShow() {
    }

    public virtual void OnHide() {
    }

}
