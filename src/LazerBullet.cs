/*
 * Draws a laser straight down from the object, stopping at the first collider in the target layers
 * within maxDistance, and makes it flicker by toggling the line renderer every 0.02 seconds;
 * ExecuteInEditMode lets it run in the editor too.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class LazerBullet : MonoBehaviour
{
	LineRenderer lineRen;
	public float maxDistance=800;
	public LayerMask target;
	bool showLaser;

	void Start ()
	{
		lineRen = GetComponent<LineRenderer> ();
		lineRen.sortingLayerName = "player";
		lineRen.sortingOrder = 2;
		StartCoroutine (effect ());

	}

	void FixedUpdate ()
	{
		LazeBullet ();
	}

	public void LazeBullet ()
	{
		RaycastHit2D hit = Physics2D.Raycast (transform.position, Vector3.down, maxDistance, target);
		if (hit.collider) {
			
			lineRen.SetPosition (0, transform.position);
			// The end point keeps the laser's own x and z and takes only the hit's y, so the beam
			// stays vertical.
			lineRen.SetPosition (1, new Vector3 (transform.position.x, hit.point.y, transform.position.z));

		} else {
			lineRen.SetPosition (0, transform.position);
			lineRen.SetPosition (1, transform.position - Vector3.up * maxDistance);
		}
	}

	IEnumerator effect ()
	{
		yield return new WaitForSeconds (.02f);
		lineRen.enabled = !lineRen.enabled;
		// Each run starts a fresh coroutine and then ends, giving an endless toggle that stops
		// only when the object is deactivated or destroyed.
		StartCoroutine (effect ());
	}
}
