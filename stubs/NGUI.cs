// Plain stand-in for the NGUI asset's tweens, popup list, event delegates, localization and tools,
// written from the scripts' calls; not NGUI itself.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A callback on a script is kept as its target and method name, so a clone calls its own copy.</summary>
[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();
	MonoBehaviour target;
	string methodName;
	Callback callback;

	EventDelegate() { }

	EventDelegate(Callback call)
	{
		target = call.Target as MonoBehaviour;
		if (ReferenceEquals(target, null)) callback = call;
		else methodName = call.Method.Name;
	}

	bool Calls(Callback call)
	{
		return ReferenceEquals(target, null) ? callback == call : ReferenceEquals(target, call.Target) && methodName == call.Method.Name;
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate existing = list.Find(d => d.Calls(callback));
		if (existing != null) return existing;
		var added = new EventDelegate(callback);
		list.Add(added);
		return added;
	}

	internal static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray())
		{
			if (ReferenceEquals(d.target, null)) d.callback();
			else Engine.Send(d.target, d.methodName);
		}
	}
}

/// <summary>Plays from its start to its end over duration after delay, on unscaled time, then runs its finished callbacks and turns itself off.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;
	readonly List<EventDelegate> onFinished = new List<EventDelegate>();
	float elapsed;

	public void AddOnFinished(EventDelegate.Callback callback) { EventDelegate.Add(onFinished, callback); }
	public void PlayForward() { enabled = true; }

	public void ResetToBeginning()
	{
		elapsed = 0f;
		Sample(0f);
	}

	void Update()
	{
		elapsed += Engine.step;
		if (elapsed < delay) return;
		float t = duration > 0f ? Mathf.Clamp01((elapsed - delay) / duration) : 1f;
		Sample(t);
		if (t < 1f) return;
		enabled = false;
		EventDelegate.Execute(onFinished);
	}

	protected abstract void Sample(float t);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float t) { transform.localPosition = t >= 1f ? to : from + (to - from) * t; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample(float t) { transform.localScale = t >= 1f ? to : from + (to - from) * t; }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	protected override void Sample(float t)
	{
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		if (sr != null) sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, from + (to - from) * t);
	}
}

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string selection;

	public string value
	{
		get { return selection; }
		set
		{
			if (selection == value) return;
			selection = value;
			UIPopupList previous = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = previous;
		}
	}
}

/// <summary>No localization data ships with the scripts, so no language is known.</summary>
public static class Localization
{
	public static string[] knownLanguages { get { return null; } }
	public static string language { get; set; } = "English";
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}
