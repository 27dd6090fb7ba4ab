using UnityEngine;

public class ExplosionPlayer : MonoBehaviour {

    // Use this for initialization
    void Start () {
	}

    /// <summary>
    /// Deactivates rather than destroys, so the object stays in the scene and can be shown again.
    /// </summary>
    public void endAnimation()
    {
        this.gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
