/*
 * On wake this shows either the good or the perfect sprite, each half the time, because the
 * integer Random.Range(0,2) yields only 0 or 1.
 */
using UnityEngine;

public class DestroyScoreText : MonoBehaviour {
	public SpriteRenderer scorePoint;
	public SpriteRenderer scoreText;
    public Sprite sp50;
    public Sprite sp100;
    public Sprite spGood;
    public Sprite spPerfect;

    void Awake () {
		switch (Random.Range(0,2)) {
		    case 0:
			    scoreText.sprite = spGood;
                break;
		    case 1:
		    	scoreText.sprite = spPerfect;
			    break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
