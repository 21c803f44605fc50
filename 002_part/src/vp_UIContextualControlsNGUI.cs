using UnityEngine;

public class vp_UIContextualControlsNGUI : vp_UIContextualControls
{
	protected override void SetupButtons()
	{
		// don't do this more than once as it is called
		// on both awake and start to make sure it's
		// initialized before outside refs are made
		if (m_Buttons.Count > 0)
			return;

		// create the button references

		// NOTE: the example atlas has the following correspondence between
		// iconic images and sprite names:

		// ATTACK - sword
		// JUMP - maps to
		// RELOAD - exclamation
		// ZOOM - sniper
		// NOCLIP - skull
		// RUN - runner

		m_Buttons.Add(new vp_UIContextualControlNGUI(AttackButton));
		// Jump and run pass true, so they start fully visible; attack, reload and zoom start at
		// alpha 0 until faded in.
		m_Buttons.Add(new vp_UIContextualControlNGUI(JumpButton, true));
		m_Buttons.Add(new vp_UIContextualControlNGUI(ReloadButton));
		m_Buttons.Add(new vp_UIContextualControlNGUI(ZoomButton));
		m_Buttons.Add(new vp_UIContextualControlNGUI(RunButton, true));
	}

	protected override void TweenColor(vp_UIContextualControl button, bool active)
	{
		// Buttons of the base control type, or any without a sprite, are left alone, so only
		// NGUI-wrapped buttons fade.
		vp_UIContextualControlNGUI buttonNGUI = button as vp_UIContextualControlNGUI;
		if (buttonNGUI == null)
			return;

		UISprite s = buttonNGUI.Sprite;
		if (s == null)
			return;

		// NOTE: 'button.handle' is a reference to the tween executing
		// (if any, at any given time) for the button. (requires NGUI 2.5.2
		// and up). in NGUI 2.5.1 and below, replace 'button.handle' with 'null'.
		vp_NGUITween.FadeTo(s, active ? 1f : 0, FadeDuration, button.Handle);
	}

	/// <summary>
	/// this is a 'view'-wrapper around a NGUI button
	/// </summary>
	public class vp_UIContextualControlNGUI : vp_UIContextualControl
	{
		// shortcuts

		public UISprite Sprite;

		/// <summary>
		/// constructor. see base for details
		/// </summary>
		public vp_UIContextualControlNGUI(GameObject obj, bool active = false)
			: base(obj, active)
		{
			// The object or one of its children must hold a UISprite, since the alpha is set on it
			// right below.
			Sprite = obj.GetComponentInChildren<UISprite>();

			// initialize this button's alpha so it will be in its proper
			// state. note that from here on, we keep track of alpha
			// value within the collection of 'vp_UIContextualControlNGUI's
			Color c = Sprite.color;
			// Alpha 1 shows the button and 0 hides it, the same two targets TweenColor fades
			// between.
			c.a = active ? 1f : 0f;
			Sprite.color = c;
		}
	}
}
