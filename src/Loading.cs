using UnityEngine;

/// <summary>
/// The revive panel's time bar: Play(true) empties it from full over the panel's 5 seconds,
/// Play(false) fills it back to full at the same pace.
/// </summary>
public class Loading : MonoBehaviour {

	public static Loading self;

	public UISlider slider;

	public float duration = 5f;

	private float value = 1f;
	private float direction = 0f;

	void Awake() {
		self = this;
	}

	public void Play(bool forward) {
		if (forward) {
			value = 1f;
			direction = -1f;
		} else {
			direction = 1f;
		}
		slider.sliderValue = value;
	}

	void Update() {
		if (direction == 0f) {
			return;
		}
		value = Mathf.Clamp(value + direction * Time.deltaTime / duration, 0f, 1f);
		slider.sliderValue = value;
		if (value <= 0f || value >= 1f) {
			direction = 0f;
		}
	}
}
