// Plain stand-in for the iTween animation asset (ValueTo and Hash only), written from the scripts' calls.
// Keys are read as the scripts spell them; "easetype" picks the curve, linear when it is missing.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInExpo, easeOutExpo, easeInOutExpo }
	public enum LoopType { none, loop, pingPong }

	Hashtable args;
	object from, to;
	float delay, time, elapsed;
	bool realTime, backwards;
	LoopType loopType;
	EaseType easeType;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		if (!target) return;
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.from = Normalize(args["from"]);
		tween.to = Normalize(args["to"]);
		if (tween.from is float && !(tween.to is float)) tween.from = tween.to;
		tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		tween.realTime = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
		tween.loopType = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		// iTween itself falls back to easeOutExpo when no easetype is given.
		tween.easeType = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
	}

	static object Normalize(object value)
	{
		return value is int || value is double || value is long ? Convert.ToSingle(value) : value;
	}

	void Update()
	{
		float dt = realTime ? Engine.step : Time.deltaTime;
		if (delay > 0f) { delay -= dt; return; }
		elapsed += dt;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		// Only a delegate is called for onupdate; a method name string, which iTween sends to the
		// target, is ignored here.
		if (args["onupdate"] is Action<object> update) update(Value(backwards ? 1f - t : t));
		if (t < 1f) return;
		elapsed = 0f;
		if (loopType == LoopType.loop) return;
		if (loopType == LoopType.pingPong) { backwards = !backwards; return; }
		Destroy(this);
		object complete = args["oncomplete"];
		object param = args["oncompleteparams"];
		if (complete is Action<object> action) action(param);
		else if (complete is string method)
		{
			// Sent to the tweened object itself; this stub reads no oncompletetarget key.
			if (param != null) Engine.SendToObject(gameObject, method, param);
			else Engine.SendToObject(gameObject, method);
		}
	}

	// Exponential curves: easeIn starts slow, easeOut ends slow, easeInOut does both
	static float Ease(EaseType type, float t)
	{
		if (t <= 0f || t >= 1f || type == EaseType.linear) return t;
		if (type == EaseType.easeInExpo) return (float)Math.Pow(2, 10f * (t - 1f));
		if (type == EaseType.easeOutExpo) return 1f - (float)Math.Pow(2, -10f * t);
		return t < 0.5f ? (float)Math.Pow(2, 20f * t - 10f) / 2f : 1f - (float)Math.Pow(2, 10f - 20f * t) / 2f;
	}

	object Value(float t)
	{
		t = Ease(easeType, t);
		if (to is float b) return (float)from + (b - (float)from) * t;
		if (to is Vector2 v2) { var a = (Vector2)from; return new Vector2(a.x + (v2.x - a.x) * t, a.y + (v2.y - a.y) * t); }
		if (to is Vector3 v3) { var a = (Vector3)from; return new Vector3(a.x + (v3.x - a.x) * t, a.y + (v3.y - a.y) * t, a.z + (v3.z - a.z) * t); }
		var c0 = (Color)from; var c1 = (Color)to;
		return new Color(c0.r + (c1.r - c0.r) * t, c0.g + (c1.g - c0.g) * t, c0.b + (c1.b - c0.b) * t, c0.a + (c1.a - c0.a) * t);
	}
}
