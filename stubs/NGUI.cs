// Stand-in for NGUI, the UI widget kit: a plain stand-in. Widgets keep what the scripts set on them
// (the host's `show` prints the labels); nothing is drawn.
using UnityEngine;
using AnimationOrTween;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public Color defaultColor = Color.white;
}

public class UI2DSprite : MonoBehaviour
{
	public Sprite sprite2D;
}

public class UISprite : MonoBehaviour
{
	public Color color = Color.white;
}

public class UIToggle : MonoBehaviour
{
	public bool value;

	// A tap on the toggle (the host sends it): a disabled toggle does not respond.
	void OnClick()
	{
		if (enabled) value = !value;
	}
}

/// <summary>Plays a clip through an Animator; EnableThenPlay activates the object first, and
/// DisableAfterForward deactivates it when the forward play ends, on the next frame.</summary>
public class ActiveAnimation : MonoBehaviour
{
	bool disableWhenDone;

	public static ActiveAnimation Play(Animator animator, string clipName, Direction playDirection, EnableCondition enableBeforePlay, DisableCondition disableCondition)
	{
		GameObject go = animator.gameObject;
		if (enableBeforePlay == EnableCondition.EnableThenPlay) go.SetActive(true);
		animator.Play(clipName);
		ActiveAnimation anim = go.GetComponent<ActiveAnimation>();
		if (anim == null) anim = go.AddComponent<ActiveAnimation>();
		anim.disableWhenDone = playDirection == Direction.Forward && disableCondition == DisableCondition.DisableAfterForward;
		return anim;
	}

	void Update()
	{
		if (!disableWhenDone) return;
		disableWhenDone = false;
		gameObject.SetActive(false);
	}
}

namespace AnimationOrTween
{
	public enum Direction { Forward = 1 }
	public enum EnableCondition { DoNothing = 0, EnableThenPlay = 1 }
	public enum DisableCondition { DoNotDisable = 0, DisableAfterForward = 1 }
}
