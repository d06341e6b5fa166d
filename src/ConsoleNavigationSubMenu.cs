using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One button of the fan that pops up over a march team slot (squad, position, speed up, recall);
/// the team item sets its type, icon and click handler.
/// </summary>
public class ConsoleNavigationSubMenu : MonoBehaviour
{
    public UISprite sprMenu;
    public UISprite sprFrame;
    public float showAnimDuration = 0.2f;
    public float hideAnimDuration = 0.1f;

    public ConsoleNavigationTeamMenuItem.SubMenuItemType itemType;
    public Action<ConsoleNavigationTeamMenuItem.SubMenuItemType> onClickHandler;

    void Awake()
    {
        UIEventListener.Get(sprFrame.gameObject).onClick = go => OnClick();
    }

    public void OnClick()
    {
        if (onClickHandler != null)
        {
            onClickHandler(itemType);
        }
    }

    /// <summary>
    /// Pops the button in by scaling it up from nothing; the animation joins the task so an
    /// interrupt can stop it.
    /// </summary>
    public IEnumerator Show(UIAnimTask animTask)
    {
        var anim = new GoScaleAnimation(gameObject, Vector3.zero, Vector3.one, showAnimDuration);
        if (animTask != null)
        {
            animTask.anims.Add(anim);
        }
        yield return anim.DoAnimation();
    }
}
