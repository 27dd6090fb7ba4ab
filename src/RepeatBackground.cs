using UnityEngine;

public class RepeatBackground : MonoBehaviour {
	private BoxCollider2D groundCollider;
	private float groundHorizontalLength;
	
	void Awake ()
	{
		groundCollider = GetComponent<BoxCollider2D>();
		// Uses the collider's height (y) despite the field's name.
		groundHorizontalLength = groundCollider.size.y;
	}
	
	void Update ()
	{
		if (this.transform.position.y < -this.groundHorizontalLength)
		{
			RepositionBackground();
		}
	}
	
	private void RepositionBackground ()
	{
		// Jumps up by two heights: with height 10, y -10.5 becomes 9.5.
		Vector2 groundOffSet = new Vector2 (0, groundHorizontalLength * 2f);
		transform.position = (Vector2)transform.position + groundOffSet;
	}
}
