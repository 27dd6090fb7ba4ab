/*
 * Wraps a vertically scrolling tile: once it falls a full collider height below zero, it jumps up
 * by two heights, e.g. height 10 at y -11 moves to 9.
 */
using UnityEngine;

public class RepeatBackground : MonoBehaviour {
	private BoxCollider2D groundCollider;
	private float groundVerticalLength;
	
	void Awake ()
	{
		groundCollider = GetComponent<BoxCollider2D>();
		groundVerticalLength = groundCollider.size.y;
	}
	
	void Update ()
	{
		if (this.transform.position.y < -this.groundVerticalLength)
		{
			RepositionBackground();
		}
	}
	
	private void RepositionBackground ()
	{
		Vector2 groundOffSet = new Vector2 (0, groundVerticalLength * 2f);
		transform.position = (Vector2)transform.position + groundOffSet;
	}
}
