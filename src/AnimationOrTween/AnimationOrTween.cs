namespace AnimationOrTween
{
	/// <summary>
	/// List all the possible activation events.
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
	
	/// <summary>
	/// List the options for which direction to play the animation in.
	/// </summary>
	
	public enum Direction
	{
		/// <summary>
		/// These values work as signs: -1 plays backwards, 1 plays forwards, and 0 plays opposite
		/// to the current direction.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
	
	/// <summary>
	/// Desired enable state. Used with AnimationOrTween.EnableCondition.
	/// </summary>
	
	public enum EnableCondition
	{
		/// <summary>
		/// Don't do anything with the game object.
		/// </summary>
		
		DoNothing = 0,
		
		/// <summary>
		/// Enable the game object before playing the animation.
		/// Automatically chosen if the animation is playing forward.
		/// </summary>
		
		EnableThenPlay = 1,
		
		/// <summary>
		/// The object will not be re-enabled even if the animation is played forward as usual.
		/// </summary>
		
		IgnoreDisabledState = 2,
	}
	
	/// <summary>
	/// Desired disable condition. Used with tweeners and UIPlayAnimation.
	/// </summary>
	
	public enum DisableCondition
	{
		/// <summary>
		/// If the tween is reversed, disable the object. Uses animation for animating.
		/// </summary>
		
		DisableAfterReverse = -1,
		
		/// <summary>
		/// Don't disable the object. This is the cheapest option -- ideal for hover and pressed events.
		/// </summary>
		
		DoNotDisable = 0,
		
		/// <summary>
		/// Disable the object if the tween has performed a full forward animation.
		/// </summary>
		
		DisableAfterForward = 1,
	}
}
