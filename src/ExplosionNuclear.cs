/*
 * Plays the nuclear sound on start when an AudioManager exists; removeObject destroys its parent
 * together with this object.
 */
using UnityEngine;

public class ExplosionNuclear : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (AudioManager.instance)
        {
            AudioManager.instance.playNuclearSound();
        }

    }

    public void removeObject()
    {
        Destroy(this.gameObject.transform.parent.gameObject);
    }
}
