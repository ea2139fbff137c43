namespace AnimationOrTween {
	/// <summary>
	/// Also used by Animation and TweenRotation and TweenPosition
	/// </summary>

	public enum DisableCondition {
		/// <summary>
		/// Negative, zero and positive values mean reverse, none and forward, matching Direction.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	///  What to do if the tweened object is disabled.
	/// </summary>
	
	public enum EnableCondition {
		/// <summary>
		/// Used when the tweened object is found disabled.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// Direction can be used to play animations backwards.
	/// </summary>
	
	public enum Direction {
		/// <summary>
		/// Toggle is zero; the sign gives the play direction.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// The input events that can start a tween or animation.
	/// </summary>
	public enum Trigger {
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
