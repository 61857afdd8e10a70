// Stand-in for the NGUI toolkit: widgets, buttons, the draggable panel, the slider and tweens that jump to their end value.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;

	/// <summary>Sprites have no pixel size here, so the scale goes back to 1.</summary>
	public void MakePixelPerfect()
	{
		transform.localScale = new Vector3(1f, 1f, 1f);
	}
}

/// <summary>A disabled button's collider is off, so it takes no click.</summary>
public class UIButton : MonoBehaviour
{
	public bool isEnabled
	{
		get { return collider.enabled; }
		set { collider.enabled = value; }
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		(target != null ? target : gameObject).SendMessage(functionName);
	}
}

public class UIDraggablePanel : MonoBehaviour
{
	public void Scroll(float delta)
	{
		transform.localPosition = transform.localPosition - new Vector3(delta * 100f, 0f, 0f);
	}
}

public class UISlider : MonoBehaviour
{
	float value;

	public float sliderValue
	{
		get { return value; }
		set { this.value = Mathf.Clamp01(value); }
	}
}

public abstract class UITweener : MonoBehaviour
{
	public string callWhenFinished;
	bool forward;

	public void Play(bool forward)
	{
		this.forward = forward;
		Apply(forward);
		if (!string.IsNullOrEmpty(callWhenFinished)) gameObject.SendMessage(callWhenFinished);
	}

	/// <summary>Plays towards the end it is not at; the first toggle plays forward.</summary>
	public void Toggle()
	{
		Play(!forward);
	}

	protected abstract void Apply(bool toEnd);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Apply(bool toEnd) { transform.localPosition = toEnd ? to : from; }
}

public class TweenScale : UITweener
{
	public Vector3 from, to;
	protected override void Apply(bool toEnd) { transform.localScale = toEnd ? to : from; }
}

public class TweenColor : UITweener
{
	public Color from, to;
	protected override void Apply(bool toEnd) { GetComponent<UIWidget>().color = toEnd ? to : from; }
}

public class TweenAlpha : UITweener
{
	public float from, to = 1f;

	protected override void Apply(bool toEnd)
	{
		UIWidget widget = GetComponent<UIWidget>();
		widget.color = new Color(widget.color.r, widget.color.g, widget.color.b, toEnd ? to : from);
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}
}

public static class NGUIMath
{
	/// <summary>Moves from towards to as a spring of this strength does over deltaTime.</summary>
	public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
	{
		return from + (to - from) * (1f - Mathf.Exp(-strength * deltaTime));
	}
}
