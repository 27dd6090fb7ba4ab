/*
 * One second after Start, reports ScreenName through PluginService, but only if an instance
 * existed when Start ran.
 */
using UnityEngine;

public class PluginJava : MonoBehaviour {

    public string ScreenName;
	// Use this for initialization
	void Start () {
        if(PluginService.INSTANCE != null)
        {
            Invoke("CallLateStart", 1.0f);

        }
	}

    void CallLateStart()
    {
        PluginService.INSTANCE.GA_AddOncreat(ScreenName);
    }

}
