using UnityEngine;

public static class RendererExtensions {

	/// <summary>
	/// True while the renderer's object lies inside the camera's orthographic view.
	/// </summary>
	public static bool IsVisibleFrom (this Renderer renderer, Camera camera) {
		Vector3 offset = renderer.transform.position - camera.transform.position;
		return Mathf.Abs (offset.x) <= camera.orthographicSize * camera.aspect && Mathf.Abs (offset.y) <= camera.orthographicSize;
	}
}
