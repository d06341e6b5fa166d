/*
 * Drives one category tab of the seven-goal screen. It combines a UIToggle for selection, a lock
 * overlay and a notify dot that stays hidden while locked. Its unlock animation is held frozen
 * until PlayAnim starts it and shows the effect.
 */
using UnityEngine;


public class ActivitySevenGoalCategoryToggle : MonoBehaviour {

    public UILabel labelDay;

    public UILabel labelCategory;
    public GameObject objLock;

    public UISprite spriteBackground;

    [HideInInspector]
    public string Category;

    private UIToggle toggle;

    private Animator animator;

    public GameObject effectRoot;

    public UISprite spriteNotify;

    private bool isLocked;

    private bool notify;

    private void Awake() {
        toggle = GetComponent<UIToggle>();

        animator = GetComponentInChildren<Animator>();
        animator.speed = 0;

        effectRoot.SetActive(false);
    }

    public bool Selected {
        get { return toggle.value; }
        set {
            // startsActive is set as well, so the chosen state also applies if the toggle
            // initializes after this call.
            toggle.startsActive = value;
            toggle.value = value;
        }
    }

    /// <summary>
    /// set and get
    /// </summary>
    public bool IsLocked {
        get { return isLocked; }
        set {
            isLocked = value;
            objLock.SetActive(value);
        }
    }

    public bool Notify {
        get { return notify; }
        set {
            // The lock state is read only here, so set IsLocked before Notify. Locking afterwards
            // does not hide a dot that is already shown.
            var f = (!isLocked && value);
            notify = f;
            this.spriteNotify.gameObject.SetActive(f);
        }
    }

    public void PlayAnim() {

        animator.speed = 1;
        animator.Play("ani_qirikaisuo");

        effectRoot.SetActive(true);
    }

}
