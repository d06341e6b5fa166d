/*
 * Keeps a static reference to the most recently awakened PatrolManager and shows or hides its
 * GameObject on request. Start resets the transform and then hides the object, so it begins
 * inactive.
 */
using UnityEngine;

public class PatrolManager : MonoBehaviour {
    private static PatrolManager mInstant;
    public static PatrolManager Instant {
        get {
            return mInstant;
        }
    }

    void Awake() {
        mInstant = this;
    }

    // Use this for initialization
    void Start() {
        transform.gameObject.transform.Reset();
        Hide();
    }

    // Update is called once per frame
    void Update() {

    }

    public void Show() {
        Utils.SetActive(gameObject, true);
    }

    public void Hide() {
        Utils.SetActive(gameObject, false);
    }
}
