using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wrappers around iTween.ValueTo. Each builds the option table plus an onupdate callback that
/// writes every tweened value back into the object.
/// </summary>
public static class iTweenCallMethod
{
	/// <summary>
	/// To the move gameobject form `fr` to `to`.
	/// </summary>
	/// <param name="go">GameObject</param>
	/// <param name="fr">Fr.</param>
	/// <param name="to">To.</param>
	/// <param name="time">Time.</param>
	/// <param name="delay">Delay.</param>
	/// <param name="ignoreTimeScale">If set to <c>true</c> ignore time scale.</param>
	/// <param name="easeType">Ease type.</param>
	/// <param name="name">Name.</param>
	public static void Move (GameObject go, Vector2 fr, Vector2 to, float time, float delay, bool ignoreTimeScale, iTween.EaseType easeType, string name = null, iTween.LoopType loopType = iTween.LoopType.none)
	{
		// Hashtable.Add throws on a repeated key, so each option must be added only once.
		Hashtable hashTable = new Hashtable ();
		hashTable.Add ("from", fr);
		hashTable.Add ("to", to);
		hashTable.Add ("time", time);
		hashTable.Add ("delay", delay);
		hashTable.Add ("easetype", easeType);
		hashTable.Add ("ignoretimescale", ignoreTimeScale);
		hashTable.Add ("looptype", loopType);
		// The name lets iTween find and stop this tween by name while it runs.
		hashTable.Add ("name", name);
		// UI objects move by anchoredPosition, which is relative to their anchors. Other objects
		// move by world position.
		if (go.GetComponent<RectTransform> () != null) {
			hashTable.Add ("onupdate", (System.Action<object>)((newValue) =>
				go.GetComponent<RectTransform> ().anchoredPosition = (Vector2)newValue
			));
		} else if (go.GetComponent<Transform> () != null) {
			// The Vector2 converts to a Vector3 with z = 0, so the object's world z is set to 0 on
			// every update.
			hashTable.Add ("onupdate", (System.Action<object>)((newValue) =>
				go.transform.position = (Vector2)newValue
			));
		}

		iTween.ValueTo (go, hashTable);
	}

	/// <summary>
	/// To the scale gameobject from `fr` to `to`.
	/// </summary>
	/// <param name="go">GameObject</param>
	/// <param name="fr">Fr.</param>
	/// <param name="to">To.</param>
	/// <param name="time">Time.</param>
	/// <param name="delay">Delay.</param>
	/// <param name="ignoreTimeScale">If set to <c>true</c> ignore time scale.</param>
	/// <param name="easeType">Ease type.</param>
	/// <param name="name">Name.</param>
	public static void Scale (GameObject go, Vector2 fr, Vector2 to, float time, float delay, bool ignoreTimeScale, iTween.EaseType easeType, string name = null, iTween.LoopType loopType = iTween.LoopType.none)
	{
		Hashtable hashTable = new Hashtable ();
		hashTable.Add ("from", fr);
		hashTable.Add ("to", to);
		hashTable.Add ("time", time);
		hashTable.Add ("delay", delay);
		hashTable.Add ("easetype", easeType);
		hashTable.Add ("ignoretimescale", ignoreTimeScale);
		hashTable.Add ("looptype", loopType);
		hashTable.Add ("name", name);

		// The same conversion applies here, so local z scale is set to 0 on every update.
		hashTable.Add ("onupdate", (System.Action<object>)((newValue) =>
			go.transform.localScale = (Vector2)newValue
		));

		iTween.ValueTo (go, hashTable);
	}

	/// <summary>
	/// To the color gameobject from `fr` color to `to` color.
	/// This function only work for GameObject contain SpriteRenderer, CanvasRenderer or Renderer 
	/// </summary>
	/// <param name="go">GameObject</param>
	/// <param name="fr">Fr.</param>
	/// <param name="to">To.</param>
	/// <param name="time">Time.</param>
	/// <param name="delay">Delay.</param>
	/// <param name="ignoreTimeScale">If set to <c>true</c> ignore time scale.</param>
	/// <param name="easeType">Ease type.</param>
	/// <param name="name">Name.</param>
	public static void Color (GameObject go, Color fr, Color to, float time, float delay, bool ignoreTimeScale, iTween.EaseType easeType, string name, iTween.LoopType loopType)
	{
		Hashtable hashTable = new Hashtable ();
		hashTable.Add ("from", fr);
		hashTable.Add ("to", to);
		hashTable.Add ("time", time);
		hashTable.Add ("delay", delay);
		hashTable.Add ("easetype", easeType);
		hashTable.Add ("ignoretimescale", ignoreTimeScale);
		hashTable.Add ("looptype", loopType);
		hashTable.Add ("name", name);

		// SpriteRenderer is itself a Renderer, so it has to be checked before the generic Renderer
		// branch. If none of the three components is present, no onupdate is added and the tween
		// changes nothing visible.
		if (go.GetComponent<SpriteRenderer> () != null) {
			hashTable.Add ("onupdate", (System.Action<object>)((newValue) =>
				go.GetComponent<SpriteRenderer> ().color = (Color)newValue
			));
		} else if (go.GetComponent<CanvasRenderer> () != null) {
			hashTable.Add ("onupdate", (System.Action<object>)((newValue) =>
				go.GetComponent<CanvasRenderer> ().SetColor ((Color)newValue)
			));
		} else if (go.GetComponent<Renderer> () != null) {
			// Reading .material gives this renderer its own material instance instead of changing
			// the shared one.
			hashTable.Add ("onupdate", (System.Action<object>)((newValue) =>
				go.GetComponent<Renderer> ().material.color = (Color)newValue
			));
		}
		iTween.ValueTo (go, hashTable);
	}

	/// <summary>
	/// To the alpha gameobject from `fr` alpha value to `to` alpha value.
	/// This function only work for GameObject contain SpriteRenderer, CanvasRenderer or Renderer 
	/// </summary>
	/// <param name="go">GameObject</param>
	/// <param name="fr">Fr.</param>
	/// <param name="to">To.</param>
	/// <param name="time">Time.</param>
	/// <param name="delay">Delay.</param>
	/// <param name="ignoreTimeScale">If set to <c>true</c> ignore time scale.</param>
	/// <param name="easeType">Ease type.</param>
	/// <param name="name">Name.</param>
	public static void Alpha (GameObject go, float fr, float to, float time, float delay, bool ignoreTimeScale, iTween.EaseType easeType, string name = null, iTween.LoopType loopType = iTween.LoopType.none)
	{
		Hashtable hashTable = new Hashtable ();
		hashTable.Add ("from", fr);
		hashTable.Add ("to", to);
		hashTable.Add ("time", time);
		hashTable.Add ("delay", delay);
		hashTable.Add ("easetype", easeType);
		hashTable.Add ("ignoretimescale", ignoreTimeScale);
		hashTable.Add ("looptype", loopType);
		hashTable.Add ("name", name);

		if (go.GetComponent<SpriteRenderer> () != null) {
			// RGB is captured once, here. Any colour change made later, while the tween runs, is
			// overwritten with these values on every update.
			Color c = go.GetComponent<SpriteRenderer> ().color;
			hashTable.Add ("onupdate", (System.Action<object>)((newValue) =>
				go.GetComponent<SpriteRenderer> ().color = new Color (c.r, c.g, c.b, (float)newValue)
			));
		} else if (go.GetComponent<CanvasRenderer> () != null) {
			// CanvasRenderer alpha is set on its own, leaving its colour untouched.
			hashTable.Add ("onupdate", (System.Action<object>)((newValue) =>
				go.GetComponent<CanvasRenderer> ().SetAlpha ((float)newValue)
			));
		} else if (go.GetComponent<Renderer> () != null) {
			Color c = go.GetComponent<Renderer> ().material.color;
			hashTable.Add ("onupdate", (System.Action<object>)((newValue) =>
				go.GetComponent<Renderer> ().material.color = new Color (c.r, c.g, c.b, (float)newValue)
			));
		}

		iTween.ValueTo (go, hashTable);
	}

	/// <summary>
	/// To the rotation of gameobject from `fr` to `to`.
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="fr">Fr.</param>
	/// <param name="to">To.</param>
	/// <param name="time">Time.</param>
	/// <param name="delay">Delay.</param>
	/// <param name="ignoreTimeScale">If set to <c>true</c> ignore time scale.</param>
	/// <param name="easeType">Ease type.</param>
	/// <param name="name">Name.</param>
	public static void Rotation (GameObject go, Vector3 fr, Vector3 to, float time, float delay, bool ignoreTimeScale, iTween.EaseType easeType, string name = null, iTween.LoopType loopType = iTween.LoopType.none)
	{
		Hashtable hashTable = new Hashtable ();
		hashTable.Add ("from", fr);
		hashTable.Add ("to", to);
		hashTable.Add ("time", time);
		hashTable.Add ("delay", delay);
		hashTable.Add ("easetype", easeType);
		hashTable.Add ("ignoretimescale", ignoreTimeScale);
		hashTable.Add ("looptype", loopType);
		hashTable.Add ("name", name);
		// Euler angles are interpolated per component. Going from 350 to 10 degrees therefore
		// turns back through 340 degrees, not forward through 20.
		hashTable.Add ("onupdate", (System.Action<object>)((newValue) => go.transform.eulerAngles = (Vector3)newValue));

		iTween.ValueTo (go, hashTable);
	}
}
