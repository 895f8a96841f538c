/*
 * Declares serializable enums that have no behaviour of their own. iOSDeviceType is what iOSHelper
 * returns and branches on to choose resolution-specific resource names.
 */
using System;

/// <summary>
/// Unknown comes first, so it is the enum's default value 0. GetiOSDeviceType also returns it for
/// any screen size that is not listed.
/// </summary>
[Serializable]
public enum iOSDeviceType
{
	Unknown,
	iPhone1to3GS,
	iPhone4,
	iPhone5,
	iPad,
	iPadRetina,
	iPhone6,
	iPhone6Plus,
	iPadPro12
}

[Serializable]
public enum StringId
{
	SWIPE_LEFT,
	SWIPE_RIGHT,
	SWIPE_UP,
	SWIPE_DOWN,
	TAP,
	TRY_AGAIN,
	NOT_BAD,
	CONGRATS,
	CONGRATS_SUBTITLE,
	CONGRATS_BODY,
	SHARE_BUTTON,
	SKIP,
	THANKS,
	MINUTES,
	SECONDS,
	TAKE,
	WITH,
	MOVE,
	TO_BOTTOM_LEFT,
	ABOVE,
	LEVEL,
	NO_HINTS,
	CREDITS,
	STUCK,
	BUY_CREDITS,
	UNLOCK_HINT_1,
	UNLOCK_HINT_2,
	THEN,
	START_WITH,
	BUY_CREDITS_NO_PRICE,
	SQUARE_HELP,
	FREE_HELP
}

[Serializable]
public enum CurrentControl
{
	Ball,
	Square,
	Bonus1,
	Bonus2,
	Bonus3,
	Bonus4,
	Toggle
}

[Serializable]
public enum ObjectType
{
	EmptySpace,
	Wall,
	Bonus
}

[Serializable]
public enum Direction
{
	UP,
	DOWN,
	LEFT,
	RIGHT
}

[Serializable]
public enum squareState
{
	Idle,
	Left,
	Right,
	Up,
	Down
}

/// <summary>
/// This enum, the two that follow and transitionState all list FadeIn, Wait and FadeOut in the same
/// order, so each shares the underlying values 0, 1 and 2.
/// </summary>
[Serializable]
public enum splashTransitionState
{
	FadeIn,
	Wait,
	FadeOut
}

[Serializable]
public enum trollSplashTransitionState
{
	FadeIn,
	Wait,
	FadeOut
}

[Serializable]
public enum msgTransitionState
{
	FadeIn,
	Wait,
	FadeOut
}

[Serializable]
public enum ballState
{
	Idle,
	Left,
	Right,
	Up,
	Down
}

[Serializable]
public enum HelpType
{
	TYPE_BONUS_ORDER,
	TYPE_USE_ONLY_CHAR,
	TYPE_MOVE_SEQUENCE,
	TYPE_MOVE_TO,
	TYPE_SOLUCE_SEQUENCE
}

[Serializable]
public enum transitionState
{
	FadeIn,
	Wait,
	FadeOut
}
