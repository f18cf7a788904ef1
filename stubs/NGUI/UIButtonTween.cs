// Stand-in for NGUI's UIButtonTween: plays the tweens (TweenPosition, TweenScale) of tweenTarget,
// its own object unless set. Play(forward) plays them toward `to` when forward, back toward
// `from` when not; playDirection Reverse swaps the two, and Toggle turns each tween round
// whatever forward says.
using UnityEngine;
using AnimationOrTween;

public class UIButtonTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public Direction playDirection = Direction.Forward;

	public void Play(bool forward)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		PlayTween(go.GetComponent<TweenPosition>(), forward);
		PlayTween(go.GetComponent<TweenScale>(), forward);
	}

	void PlayTween(UITweener tween, bool forward)
	{
		if (tween == null)
		{
			return;
		}
		if (playDirection == Direction.Toggle)
		{
			tween.Toggle();
		}
		else
		{
			tween.Play(playDirection == Direction.Forward ? forward : !forward);
		}
	}
}
