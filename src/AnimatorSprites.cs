/*
 * Plays the sprite frames in order on this object's Image and/or SpriteRenderer, starting once
 * after delay. Frames advance every speedPlay seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;


public class AnimatorSprites : MonoBehaviour {
	public Sprite[] sprites;
	public float delay = 0;
    public bool canLoop = true;
    public float speedPlay = 0.02f;

    private WaitForSeconds waitSpeed;

	private Image img;
	private SpriteRenderer sp;

	private bool isRunning = false;

	// Use this for initialization
	void Start () {
        // Built once here, so a later change to speedPlay has no effect on playback.
        waitSpeed = new WaitForSeconds(speedPlay);
		img = GetComponent<Image>();
		sp = GetComponent<SpriteRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (!isRunning) {
			isRunning = true;
			StartCoroutine(Play());
		}
	}

	IEnumerator Play() {
        yield return new WaitForSeconds(delay);
		
		int id = 0;
		while (sprites.Length > 0 && id < sprites.Length) {
			if (img) {
				img.sprite = sprites[id];
			}
			
			if (sp) {
				sp.sprite = sprites[id];
			}
			id++;

			// Without looping, the loop ends after the last frame and it stays shown.
			if (canLoop && id == sprites.Length) {
				id = 0;
			}
            yield return waitSpeed;
		}
	}
}
