/*
 * Picks one of the first five backgrounds at random and gives it to both renderers. gameBgList
 * needs at least five sprites, because Random.Range(0,5) returns 0 to 4.
 */
using UnityEngine;

public class EndlessBg : MonoBehaviour {
	public Sprite[] gameBgList;
	public SpriteRenderer bg1;
	public SpriteRenderer bg2;
	void Start () {
		switch (Random.Range(0,5)) {
			case 0:
				bg1.sprite = gameBgList [0];
				bg2.sprite = gameBgList [0];
				break;
			case 1:
				bg1.sprite = gameBgList [1];
				bg2.sprite = gameBgList [1];
				break;
			case 2:
				bg1.sprite = gameBgList [2];
				bg2.sprite = gameBgList [2];
				break;
			case 3:
				bg1.sprite = gameBgList [3];
				bg2.sprite = gameBgList [3];
				break;
			case 4:
				bg1.sprite = gameBgList [4];
				bg2.sprite = gameBgList [4];
				break;


		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
