/*
 * Destroys itself three seconds after spawning, and can jump to a random offset around its spawn
 * point.
 */
using UnityEngine;

public class ExplosionBoss : MonoBehaviour {
    private Vector3 defaultPos;
    // Use this for initialization
    void Start () {
        defaultPos = this.transform.position;
        Destroy(this.gameObject, 3f);
    }

    public void randomPos()
    {
        // The int overload of Range excludes its max, so the x offset is -20 to 19 and the y
        // offset -40 to 39.
        this.transform.position = new Vector3(defaultPos.x + Random.Range(-20, 20) , defaultPos.y + Random.Range(-40 , 40), 0);
    }
}
