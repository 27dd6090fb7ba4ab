/*
 * When it is off-camera and below the main camera, the object snaps back to its start position and
 * deactivates itself.
 */
using UnityEngine;
public class BgControl : MonoBehaviour {
	private Renderer rd;
	private Vector3 backupPos;
	private Transform tran;
	void Start () {
		rd = GetComponent<Renderer>();
		tran =  transform;
		backupPos = transform.position;
	}
	void Update () {
        if (rd && !rd.IsVisibleFrom (Camera.main)) {
			if(tran.position.y < Camera.main.transform.position.y){
				tran.position = backupPos;
                gameObject.SetActive(false);
			}
		}
	}
}
