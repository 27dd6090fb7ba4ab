/*
 * Unlocks the first twelve levels and sets stars and nuclear to 100, then stores a "Hacked"
 * preference and refreshes the two optional counters. Start calls Clicked directly. Update counts
 * quick clicks on an object named Logo on the button layer and calls Clicked on the third counted
 * click. Once hacked is true, Update does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoHackUnlockFull : MonoBehaviour {
    private int currentClicked = 0;
    public LayerMask layerButton;
    public int numberPress = 3;
    private float timeCount = 0;
    public float timeResetClick = 1.5f;
    private bool hacked = false;
    public Text starNumber;
    public Text bompNumber;

    void Start(){
        if(PlayerPrefs.HasKey("Hacked"))
        {
            hacked = true;
        }
        Clicked();
    }

    void Update(){
        if(hacked == true)
        {
            return;
        }
        // timeCount builds up until the first counted click sets it back to 0. A click that
        // arrives after more than timeResetClick seconds sets the count to 0 instead of adding to
        // it.
        timeCount+=Time.deltaTime;
        if(Input.GetKeyDown(KeyCode.Mouse0)){
            var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity, layerButton);
            if(hit == true && hit.collider.gameObject.name == "Logo") {
                if(timeCount>timeResetClick){
                    currentClicked = 0;
                }else{
                    currentClicked+=1;
                    if(currentClicked==1){
                        // With timeResetClick at 1.5, clicks at 0.3 s, then 0.5 s and 0.6 s later
                        // give counts of 1, 2 and 3 and call Clicked.
                        timeCount = 0;
                    }else if(currentClicked==3){
                        Clicked();
                    }
                }
            }
        }
	}
    void Clicked(){
        PlayerPrefs.SetInt("Hacked", 1);
        hacked = true;
        for (int i = 0; i < 12; i++) {
            GameConstant.unlockLevel(i);
        }
        GameConstant.setStars(100);
        GameConstant.setNuclear(100);

        if(starNumber){
            starNumber.text = "" + GameConstant.getStars();
        }
        if(bompNumber){
            bompNumber.text = "" + GameConstant.getNuclear();
        }
    }
}
