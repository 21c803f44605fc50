// Stand-in for UFPS, the first-person kit: plain stand-ins that keep the player's state which the
// scripts set and read (states, health, inventory, zoom, field of view, crosshair, touch controls).
// No character moves and nothing is drawn. Members marked "Host and tests only" are not the kit's.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class vp_FPController : MonoBehaviour
{
	// Host and tests only: the states that are on.
	public List<string> States = new List<string>();

	public void SetState(string state, bool enabled = true, bool recursive = false, bool includeDisabled = false)
	{
		States.Remove(state);
		if (enabled) States.Add(state);
	}
}

public class vp_FPPlayerDamageHandler : MonoBehaviour
{
	public float MaxHealth = 1;
	public float CurrentHealth;

	void Awake()
	{
		CurrentHealth = MaxHealth;
	}

	public void Damage(float damage)
	{
		if (CurrentHealth <= 0) return;
		CurrentHealth = Math.Max(0, CurrentHealth - damage);
		if (CurrentHealth == 0) Debug.Log("The player died");
	}
}

public class vp_FPCamera : MonoBehaviour
{
	public float RenderingFieldOfView = 60;
}

public class vp_ItemType : UnityEngine.Object {}

public class vp_UnitType : vp_ItemType {}

public class vp_FPInventory : MonoBehaviour
{
	[Serializable]
	public class ItemCap
	{
		public vp_ItemType Type;
		public int Cap;
	}

	public List<ItemCap> m_ItemCapInstances = new List<ItemCap>();
	// Host and tests only: how many of each item (by name) the player holds.
	public Dictionary<string, int> Held = new Dictionary<string, int>();

	public bool TryGiveItem(vp_ItemType type, int id) { return Give(type, 1); }

	public bool TryGiveUnits(vp_UnitType type, int amount) { return Give(type, amount); }

	bool Give(vp_ItemType type, int amount)
	{
		if (type == null || amount < 1) return false;
		int held, cap = int.MaxValue;
		Held.TryGetValue(type.name, out held);
		foreach (ItemCap c in m_ItemCapInstances)
			if (c.Type == type) cap = c.Cap;
		if (held >= cap) return false;
		Held[type.name] = Math.Min(cap, held + amount);
		return true;
	}
}

/// <summary>Pausing stops game time through the time scale; unpausing restores it.</summary>
public static class vp_TimeUtility
{
	static bool paused;
	static float unpausedTimeScale = 1;

	public static bool Paused
	{
		get { return paused; }
		set
		{
			if (paused == value) return;
			paused = value;
			if (value) unpausedTimeScale = Time.timeScale;
			Time.timeScale = value ? 0 : unpausedTimeScale;
		}
	}
}

public class vp_Activity
{
	public bool Active;
	// The zoom button starts and stops the activity (the host: `call Player Zoom.TryStart`).
	public bool TryStart() { Active = true; return true; }
	public bool TryStop() { Active = false; return true; }
}

public class vp_FPPlayerEventHandler : MonoBehaviour
{
	public vp_Activity Zoom = new vp_Activity();
}

public class vp_SimpleCrosshair : MonoBehaviour
{
	public Texture m_ImageCrosshair;
}

public class vp_UFPSMobileDemo : MonoBehaviour
{
	public static event Action OnPauses;

	// The mobile pause button: pauses or resumes the game; a pause raises OnPauses.
	public void PauseButton()
	{
		vp_TimeUtility.Paused = !vp_TimeUtility.Paused;
		sniper.isGamePause = vp_TimeUtility.Paused;
		if (vp_TimeUtility.Paused && OnPauses != null) OnPauses();
	}
}

public class vp_UIContextualControl
{
	public GameObject Button;
	public bool Active;
	public vp_NGUITween.Handle Handle = new vp_NGUITween.Handle();

	public vp_UIContextualControl(GameObject obj, bool active = false)
	{
		Button = obj;
		Active = active;
	}
}

public class vp_UIContextualControls : MonoBehaviour
{
	public GameObject AttackButton;
	public GameObject JumpButton;
	public GameObject ReloadButton;
	public GameObject ZoomButton;
	public GameObject RunButton;
	public float FadeDuration = .5f;
	protected List<vp_UIContextualControl> m_Buttons = new List<vp_UIContextualControl>();

	protected virtual void Awake() { SetupButtons(); }
	protected virtual void Start() { SetupButtons(); }
	protected virtual void SetupButtons() {}
	protected virtual void TweenColor(vp_UIContextualControl button, bool active) {}

	// A button's context turns on or off, as the player's actions would (the host names the button).
	public void SetContext(GameObject button, bool active)
	{
		foreach (vp_UIContextualControl control in m_Buttons)
			if (control.Button == button && control.Active != active)
			{
				control.Active = active;
				TweenColor(control, active);
			}
	}
}

public static class vp_NGUITween
{
	public class Handle
	{
		internal UISprite sprite;
		internal Coroutine running;
	}

	/// <summary>Fades the sprite's alpha to the target over the duration; a new fade on the same
	/// handle replaces the one before.</summary>
	public static void FadeTo(UISprite sprite, float alpha, float duration, Handle handle)
	{
		if (handle.running != null) handle.sprite.StopCoroutine(handle.running);
		handle.sprite = sprite;
		handle.running = sprite.StartCoroutine(Fade(sprite, alpha, duration));
	}

	static IEnumerator Fade(UISprite sprite, float alpha, float duration)
	{
		float from = sprite.color.a;
		for (float t = 0; t < duration; )
		{
			yield return null;
			t += Time.deltaTime;
			Color c = sprite.color;
			c.a = from + (alpha - from) * Math.Min(1, t / duration);
			sprite.color = c;
		}
		Color end = sprite.color;
		end.a = alpha;
		sprite.color = end;
	}
}
