// Stand-in for NGUI's UITweener: the common base of TweenPosition and TweenScale. A tween moves a
// value from `from` (factor 0) to `to` (factor 1) over `duration` seconds of real time
// (NGUI's tweens ignore the time scale, so a paused game's panels still move), one step
// each frame while it is enabled and its object active.
// Style Once: it stops (disables itself) on reaching the end it was heading for, and then sends
// callWhenFinished to eventReceiver. Style PingPong: it turns round at each end and runs until
// disabled, never finishing.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		PingPong
	}

	public Style style = Style.Once;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	[SerializeField]
	private float mFactor = 0f;
	[SerializeField]
	private float mDirection = 1f;
	private float mLast;

	// Plays toward `to` (forward) or back toward `from`, from where the tween stands. A Once tween
	// that is stopped at the end it is asked to head for plays its whole way again.
	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		if (!enabled && style == Style.Once)
		{
			if (forward && mFactor >= 1f)
			{
				mFactor = 0f;
			}
			else if (!forward && mFactor <= 0f)
			{
				mFactor = 1f;
			}
		}
		enabled = true;
	}

	// Turns the tween round: back toward `from` if it stands at `to`, toward `to` if it stands at
	// `from`, and the other way from the one it was going if it stands between.
	public void Toggle()
	{
		if (mFactor >= 1f)
		{
			Play(false);
		}
		else if (mFactor <= 0f)
		{
			Play(true);
		}
		else
		{
			Play(mDirection < 0f);
		}
	}

	void OnEnable()
	{
		mLast = Time.realtimeSinceStartup;
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		float step = duration > 0f ? (now - mLast) / duration : 1f;
		mLast = now;
		mFactor += mDirection * step;

		if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 2f - mFactor;
				mDirection = -1f;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mDirection = 1f;
			}
			Sample(Mathf.Clamp(mFactor, 0f, 1f));
			return;
		}

		if (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f)
		{
			mFactor = Mathf.Clamp(mFactor, 0f, 1f);
			Sample(mFactor);
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished);
			}
			return;
		}
		Sample(mFactor);
	}

	// Puts the tweened value at `factor` of the way from `from` to `to`.
	protected abstract void Sample(float factor);
}
