/*
 * Scrolls the material's main texture horizontally by scrollSpeed each frame, wrapping the offset
 * once it passes 1, and sets the renderer's sorting order at start.
 */
using UnityEngine;

public class MagicLaser : MonoBehaviour {
	public float scrollSpeed;
	public int orderLayer=1;
	private Vector2 savedOffset;
	private Renderer renderer;


	void Start () {
		renderer = GetComponent<Renderer> ();
		savedOffset = renderer.sharedMaterial.GetTextureOffset("_MainTex");

		renderer.sortingOrder = orderLayer;
		renderer.sortingLayerName = "Default";
	}

	void Update () {
		// Step per frame. Because this is sharedMaterial, every renderer using the material
		// scrolls too. For example, 0.98 plus 0.05 gives 1.03, which wraps to 0.03.
		savedOffset.x += scrollSpeed;
		if (savedOffset.x > 1)
			savedOffset.x -= 1;
		renderer.sharedMaterial.SetTextureOffset("_MainTex", savedOffset);
	}
}
