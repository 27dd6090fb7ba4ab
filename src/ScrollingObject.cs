/*
 * Moves the object down at the scroller's speed, starting spawnTime seconds after Start, halting
 * while the game is over or a dialog shows.
 */
using UnityEngine;

public class ScrollingObject : MonoBehaviour {
	public float speedScroll;
	public float spawnTime;
	public bool canMove = false;
	
	// Use this for initialization
	void Start () {
		speedScroll = FindObjectOfType<OffsetScroller> ().airPortSpeedMove;
		Invoke ("startMove", spawnTime);
	}

	void Update()
	{
			if (!GameController.instance.gameOver && canMove && !GameController.instance.isShowDialog) {
					// The step is per frame, not scaled by deltaTime.
					transform.Translate (Vector3.down * speedScroll);
			} 
		}
	
	void startMove() {
		canMove = true;
	}
}
