/*
 * Handles scene transitions: a mask fade-out when a scene starts, an alpha fade-in before loading,
 * and an asynchronous load with a progress readout. Awake prepares the fade object, adding the
 * ScreenTransitionImageEffect and CanvasRenderer components it needs, and picks a random mask
 * texture and a random tip. Start runs FadeOut. FadeIn pauses time and fades, then hands off
 * through ActiveLoading to OpenScene, while OpenLevel goes straight to the loading panel without a
 * fade. isLoading is raised when the loading panel appears and lowered when loading data completes
 * or FadeOut finishes, and other scripts read it through the static instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so the most recently awakened LoadingScreen is the one other scripts
	/// reach.
	/// </summary>
	public static LoadingScreen instance;
	/// <summary>
	/// Seconds for each fade; the coroutines wait in real time so the fade still ends while
	/// Time.timeScale is 0.
	/// </summary>
	private float timeFade = 0.5f;

	public bool isLoading;
	public GameObject loadingPanel;
    public GameObject fadePanel;
    public Text tips;
	public Text percent;
	public bool canShowPercent;

    //get texture for fadePanel
    public Object[] listTextTures;
	//get logo move
	public GameObject logoAndroid;
	public GameObject logoIos;

    private string[] listTextTips = new string[10];
    void Awake () {
        instance = this;

        //Set top tips
        listTextTips[0] = "Upgrade will help your plane stronger and can pass levels easy";
        listTextTips[1] = "Every unlock level, you will get bonus one life";
        listTextTips[2] = "Use Bomps will help you easy pass levels, try to get bomps more at Shop";
        listTextTips[3] = "Kill more enemies in 1 level to complete level with 3 star";
        listTextTips[4] = "Every unlock level, you will get bonus one life";
        listTextTips[5] = "Unlock levels to get more planes the best";
        listTextTips[6] = "In Endless Mode, Player will start 3 lifes and 10 bomps";
        listTextTips[7] = "Damage and health of Boss and Enemies will increase by map levels and endless levels";
        listTextTips[8] = "Try to get more stars from Endless level. It can receive many times according to the number of play times without decreasing the number of bombs and the life you have.";
        listTextTips[9] = "You can get free lifes and bomps from daily reward!";
        if (tips){
		    // Random.Range with int arguments excludes the upper bound, so the index runs from 0
		    // to 9.
		    tips.text = listTextTips[Random.Range(0, listTextTips.Length)];
        }

        if (loadingPanel != null && logoAndroid && logoIos) {
			logoIos.SetActive(false);
			logoAndroid.SetActive(true);
		}

		//add component if null
        if (!fadePanel){
			// With no panel assigned, the main camera's GameObject carries the image effect, so
			// Camera.main must exist at this point.
			fadePanel = Camera.main.gameObject;
        }
		if(fadePanel.GetComponent<ScreenTransitionImageEffect>()==null){
			fadePanel.AddComponent(typeof(ScreenTransitionImageEffect));
		}
		if(fadePanel.GetComponent<CanvasRenderer>()==null){
			fadePanel.AddComponent(typeof(CanvasRenderer));
		}

        // Masks are loaded from a Resources folder; if none are found, the effect keeps whatever
        // mask it already had.
        listTextTures = Resources.LoadAll("FadeScene/Masks", typeof(Texture2D));
        if (listTextTures.Length > 0){
			fadePanel.GetComponent<ScreenTransitionImageEffect>().maskTexture = (Texture2D)listTextTures[Random.Range(0, listTextTures.Length)];
		}
	}

	void Start(){
        FadeOut();
	}
	
	void Update () {
		if (loadingPanel != null && logoAndroid && logoIos) {
			logoIos.SetActive(false);
			logoAndroid.SetActive(true);
		}
	}

	public void FadeIn (string level) {
        // Time is frozen during the fade, but the tween ignores time scale and ActiveLoading waits
        // in real seconds, so both still advance.
        Time.timeScale = 0;
        
		fadePanel.SetActive(true);
		// Starting at alpha 0 lets the tween below fade the panel from fully transparent to opaque
		// over timeFade.
		fadePanel.GetComponent<CanvasRenderer>().SetAlpha(0);

		Hashtable fade = new Hashtable();
		fade.Add("from", 0);
		fade.Add("to", 1f);
		fade.Add("time", timeFade);
		fade.Add("delay", 0);
		fade.Add("easetype", iTween.EaseType.linear);
		fade.Add("looptype", iTween.LoopType.none);
		fade.Add("ignoretimescale", true);
		fade.Add("onupdate", (System.Action<object>)((newValue) => {  
			fadePanel.GetComponent<CanvasRenderer>().SetAlpha((float)newValue);
		}));
		iTween.ValueTo(fadePanel, fade);

		StartCoroutine(ActiveLoading(level));


	}

    IEnumerator ActiveLoading(string level){
        // The wait matches the fade length, so the panel is fully opaque before it is swapped for
        // the loading panel.
        yield return new WaitForSecondsRealtime(timeFade);

        fadePanel.SetActive(false);
        loadingPanel.SetActive(true);
        isLoading = true;
        // Time is restored before the load starts, so the scene loads under a normal time scale.
        Time.timeScale = 1;

        StartCoroutine(OpenScene(level));//open new level
    }

	public void FadeOut(){
        Time.timeScale = 0;

        // Time resumes after 0.2 real seconds, before the 0.5 s mask fade has finished.
        StartCoroutine(ActiveTimeScale());
		
		fadePanel.GetComponent<ScreenTransitionImageEffect>().enabled = true;

		Hashtable fade = new Hashtable();
		fade.Add("from", 1f);
		fade.Add("to", 0f);
		fade.Add("time", timeFade);
		fade.Add("delay", 0);
		fade.Add("easetype", iTween.EaseType.linear);
		fade.Add("looptype", iTween.LoopType.none);
        fade.Add("ignoretimescale", true);
        // The mask value runs from 1 to 0, revealing the new scene through the chosen mask
        // texture.
        fade.Add("onupdate", (System.Action<object>)((newValue) => {
			fadePanel.GetComponent<ScreenTransitionImageEffect>().maskValue = (float)newValue;
		}));
		iTween.ValueTo(fadePanel, fade);

		StartCoroutine(DisableFadePanel());
	}

    IEnumerator ActiveTimeScale(){
        yield return new WaitForSecondsRealtime(0.2f);
        Time.timeScale = 1;
    }

    IEnumerator DisableFadePanel(){
		// Waits 0.1 s past the fade so the last tween update lands before the effect is switched
		// off.
		yield return new WaitForSecondsRealtime(timeFade + 0.1f);
		fadePanel.GetComponent<ScreenTransitionImageEffect>().enabled = false;
        Time.timeScale = 1;
        isLoading = false;
    }

    public void OpenLevel(string level){
        loadingPanel.SetActive(true);
        isLoading = true;
        Time.timeScale = 1;

		StartCoroutine(OpenScene(level));//open new level
	}

    IEnumerator OpenScene(string scene){
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(scene);

        while (!asyncLoad.isDone){
            // Unity reports async progress only up to 0.9 until the scene activates, so dividing
            // by 0.9 maps it to 0–1; a raw 0.45 becomes 0.5 and shows as 50.
            float progress = Mathf.Clamp01(asyncLoad.progress / 0.9f);
            if(percent){
            	// canShowPercent only decides whether a percent sign follows the number.
            	if(canShowPercent){
            		percent.text = Mathf.RoundToInt(progress * 100) + "%";
            	}else{
            		percent.text = "" + Mathf.RoundToInt(progress * 100);
            	}
            }
            // isLoading drops as soon as loading data is complete, which comes before isDone turns
            // true on activation.
            if (progress >= 1){
                isLoading = false;
            }
            yield return null;
        }
    }
}
