/*
 * Destroys its parent object, and this explosion with it, when removeObject is called.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {

    public void removeObject()
    {
        Destroy(this.gameObject.transform.parent.gameObject);
    }
}
