using UnityEngine;

public class Bullet3 : MonoBehaviour {
    
	private float x;
	private float y;
	public float xwide = 100f;
	private float offset = 5f;
	private bool isGoingRight = true;
	public float xSpeed;
	private float lifeTimeCount;
	private float lifeTime = 1.5f;
	private Vector3 spawnPosition;
    // Use this for initialization
    void Start () {
        spawnPosition = transform.position;
    }
    
    // Update is called once per frame
    public void Update () 
	{
		if (Time.timeScale == 0)
		{
			return;
		}
		// Vertical speed is fixed at 100 per second. xSpeed only sets how fast it weaves sideways.
		y += (Time.deltaTime * 100f);

		lifeTimeCount += Time.deltaTime;
		if (lifeTimeCount >= lifeTime) {
			gameObject.SetActive (false);
			lifeTimeCount = 0f;
		}
		if (isGoingRight) {
			
			// Lerp slows as it nears each end and never quite reaches it, so the turn happens
			// within offset of 0 or xwide.
			x = Mathf.Lerp (x, xwide, Time.deltaTime * xSpeed);        
		} else {
			x = Mathf.Lerp (x, 0, Time.deltaTime * xSpeed); 
		}

		if (x >= (xwide - offset)) {
			isGoingRight = false;
		} else if (x <= offset) {
			isGoingRight = true;
		}
		// x and y are offsets from where the bullet was spawned.
		transform.position = spawnPosition + new Vector3(x,y,0f);

	}
}
