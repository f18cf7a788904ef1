/*
 * Serializable tween enums; Reverse and DisableAfterReverse are -1, Toggle and DoNotDisable 0,
 * Forward and DisableAfterForward 1.
 */
using System;

namespace AnimationOrTween
{
	[Serializable]
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse
	}

	[Serializable]
	public enum Direction
	{
		Reverse = -1,
		Toggle,
		Forward
	}

	[Serializable]
	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay
	}

	[Serializable]
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable,
		DisableAfterForward
	}
}
