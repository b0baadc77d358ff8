/*
 * Enumerations for play direction, for enabling or disabling around play, and for the kinds of
 * input event that can start an action.
 */
namespace AnimationOrTween
{
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
	public enum EnableCondition { DoNothing = 0, EnableThenPlay = 1, IgnoreDisabledState = 2 }
	/// <summary>
	/// The values share their signs with Direction: forward is 1 and reverse is -1.
	/// </summary>
	public enum DisableCondition { DoNotDisable = 0, DisableAfterForward = 1, DisableAfterReverse = -1 }

	/// <summary>
	/// Type of trigger
	/// </summary>

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
