using UnityEngine;

/// <summary>
/// Camera effect for scene fades: maskValue 1 covers the screen through maskTexture and 0 clears
/// it. LoadingScreen drives both; the drawing belongs to the renderer.
/// </summary>
public class ScreenTransitionImageEffect : MonoBehaviour {
	public Texture2D maskTexture;
	public float maskValue;
}
