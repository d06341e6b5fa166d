using UnityEngine;

public class TargetBar : MonoBehaviour {
	public Color safeColor;
	public Color warningColor;
	public Color dangerousColor;

	// Above this level the safe color is shown
	public float safeLevel = 0.7f;

	// At or below this level the dangerous color is shown
	public float dangerousLevel = 0.4f;

	public GameObject tweenTarget;
	public UIProgressBar progressBar;

	/// <summary>
	/// With the defaults, 0.8 gives the safe colour, 0.5 the warning colour and 0.4 the dangerous
	/// colour.
	/// </summary>
	public void OnBloodChange () {
		float val = progressBar.value;

		if (val > safeLevel) {
			UpdateColor (safeColor);
		} else if (val <= safeLevel && val > dangerousLevel) {
			UpdateColor (warningColor);
		} else {
			UpdateColor (dangerousColor);
		}
	}

	void Start () {
		if (progressBar == null) {
			progressBar = GetComponent<UIProgressBar> ();
		}
	}

	void UpdateColor (Color c) {
		// Each change starts a new 0.2 second tween on tweenTarget toward the chosen colour.
		var dummy = TweenColor.Begin (tweenTarget, 0.2f, c);
	}
}
