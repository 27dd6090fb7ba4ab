using UnityEngine;

/// <summary>
/// Scrolls the object down by a fixed step each frame, so the speed depends on the frame rate.
/// </summary>
public class AirportMove : MonoBehaviour
{
    public Camera mainCamera;
    public float moveSpeed = 0.12f; //speed move Background;

    // Use this for initialization
	void Start ()
	{
	    Debug.Log(mainCamera);
	}
	
	// Update is called once per frame
	void Update ()
    {
            transform.position += Vector3.down * moveSpeed;
    }
}
