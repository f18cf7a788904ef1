// Stand-in for NGUI's UISlider: a bar filled to sliderValue, a fraction from 0 (empty) to 1 (full).
// With numberOfSteps above 1 the bar only stops at that many evenly spaced values (0 and 1
// included), so the value reads back snapped to the nearest of them.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public int numberOfSteps = 0;

	[SerializeField]
	private float mValue = 1f;

	public float sliderValue
	{
		get
		{
			if (numberOfSteps > 1)
			{
				return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			}
			return mValue;
		}
		set
		{
			mValue = Mathf.Clamp(value, 0f, 1f);
		}
	}
}
