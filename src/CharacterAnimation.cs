using UnityEngine;

/// <summary>
/// Plays a character model's clips through its animation: the run loops, the other moves play once
/// from their start each time they are asked for.
/// </summary>
public class CharacterAnimation : MonoBehaviour {

	public string runName = "run";
	public string jumpName = "jump";
	public string slideName = "slide";
	public string leftSlideName = "leftSlide";
	public string rightSlideName = "rightSlide";
	public string fallName = "fall";

	void Awake() {
		SetWrapMode(runName, WrapMode.Loop);
		SetWrapMode(jumpName, WrapMode.Once);
		SetWrapMode(slideName, WrapMode.Once);
		SetWrapMode(leftSlideName, WrapMode.Once);
		SetWrapMode(rightSlideName, WrapMode.Once);
		SetWrapMode(fallName, WrapMode.Once);
	}

	void SetWrapMode(string clipName, WrapMode mode) {
		AnimationState state = animation[clipName];
		if (state != null) {
			state.wrapMode = mode;
		}
	}

	void PlayFromStart(string clipName) {
		animation.Stop();
		animation.Play(clipName);
	}

	/// <summary>
	/// Called every frame the runner is on the ground: a run already going is left as it is.
	/// </summary>
	public void PlayRun() {
		if (!animation.IsPlaying(runName)) {
			animation.Play(runName);
		}
	}

	public void PlayJump() {
		PlayFromStart(jumpName);
	}

	public void PlaySlide() {
		PlayFromStart(slideName);
	}

	public void PlayLeftSlide() {
		PlayFromStart(leftSlideName);
	}

	public void PlayRightSlide() {
		PlayFromStart(rightSlideName);
	}

	public void PlayFall() {
		PlayFromStart(fallName);
	}

	public bool IsPlayingFall() {
		return animation.IsPlaying(fallName);
	}

	public void Stop() {
		animation.Stop();
	}
}
