/*
 * Scrolls a background texture vertically and sizes its quad to fill the orthographic camera view.
 * Awake fixes the camera aspect, the quad scale and the speed at which the airport moves. Update
 * advances the shared material's texture offset each frame while the game is running and the
 * player is alive. On level 1 with moveAirPort set, Update also slides the airport down until its
 * local y reaches 0.205, then stops the scrolling and calls winGame.
 */
using UnityEngine;

public class OffsetScroller : MonoBehaviour
{
    public float scrollSpeed;

    Vector2 savedOffset;
    Renderer renderer;

    public Transform airPort;
	public float airPortSpeedMove;
    public bool moveAirPort;
	public bool canMoveBackGround = true;

	private Transform planeObject;
	private Camera planeCam;
    public int orderLayer = -1;

    public bool cameraAspect = true;
    public float width = 720;
    public float height = 1280;

    void Awake()
	{
        FixInitialScreenOrientation();
		if (planeCam == null) {
			planeCam = Camera.main;
		}

        // When cameraAspect is true, the camera is forced to width/height, which is 720/1280 =
        // 0.5625 by default.
        if (cameraAspect) {
            planeCam.aspect = width / height;
        }
        else
        {
            planeObject = this.transform;
            float targetaspect = width / height;
            Vector3 targetScale = planeObject.localScale;
            targetScale.x = targetScale.x * planeCam.aspect / targetaspect;
            planeObject.localScale = targetScale;
            transform.position = new Vector3(0, 0f, 0f);
        }
        

        float cameraSize = 2.0f * Camera.main.orthographicSize;

        float backgroundWidth = cameraSize * planeCam.aspect;

       // The quad matches the camera height and aspect. For example, orthographicSize 5 gives 10
       // units tall and, at the forced 720/1280, 10 * 0.5625 = 5.625 wide.
       transform.localScale = new Vector3(backgroundWidth, cameraSize, 1);

		// This equals cameraSize * scrollSpeed, so per frame the airport moves the same fraction
		// of view height that the texture scrolls. For example, with 10 units and a speed of
		// 0.002, it moves 0.02 units. A scrollSpeed of 0 yields 0 through the infinite divisor.
		airPortSpeedMove =  cameraSize /(1f/scrollSpeed);

        renderer = GetComponent<Renderer>();
        // This reads from sharedMaterial, so offset changes affect every renderer that uses this
        // material.
        savedOffset = renderer.sharedMaterial.GetTextureOffset("_MainTex");

        renderer.sortingOrder = orderLayer;
        renderer.sortingLayerName = "Default";
    }

    void Update()
    {
        //stop game not move object
        if (Time.timeScale == 0 || !GameController.instance.isAlive)
        {
            return;
        }

		if (canMoveBackGround && !GameController.instance.gameOver)
        {
            // The offset advances a fixed amount per frame. Subtracting 1 once it passes 1 keeps
            // it in the range 0 to 1; for example, 1.003 becomes 0.003.
            savedOffset.y += scrollSpeed;
            if (savedOffset.y > 1)
            {
                savedOffset.y -= 1;

            }

            renderer.sharedMaterial.SetTextureOffset("_MainTex", savedOffset);
        }
		if (moveAirPort && GameController.instance.selectedLevel == 1) {
			// The airport keeps moving while it is above 0.205. Once it reaches that line,
			// scrolling stops and the level is won, and moveAirPort going false stops the check
			// from repeating.
			if (airPort.localPosition.y > 0.205) {
				airPortMove ();
			} else {
				canMoveBackGround = false;
				moveAirPort = false;
				GameController.instance.winGame ();
			}
		}

    }

    /// <summary>
    /// Writes the last offset back to the shared material when the component is disabled.
    /// </summary>
    void OnDisable()
    {
        renderer.sharedMaterial.SetTextureOffset("_MainTex", savedOffset);
    }

	void airPortMove(){
		airPort.Translate(Vector3.down * airPortSpeedMove);
	}


    /// <summary>
    /// The &amp;&amp; operators bind tighter than ||, so this fires when the screen's proportions
    /// disagree with the device orientation. Only the two portrait orientations are corrected. A
    /// landscape device only logs the warning.
    /// </summary>
    void FixInitialScreenOrientation()
    {
        if ((Screen.height > Screen.width) && (Input.deviceOrientation.ToString().ToLower().StartsWith("landscape")) || (Screen.width > Screen.height) && (Input.deviceOrientation.ToString().ToLower().StartsWith("portrait")))
        {
            Debug.LogWarning("Fixing wrong screen orientation (" + Screen.orientation + ") to right device orientation: " + Input.deviceOrientation);
            switch (Input.deviceOrientation)
            {
                case DeviceOrientation.PortraitUpsideDown:
                    Screen.orientation = ScreenOrientation.PortraitUpsideDown;
                    break;
                case DeviceOrientation.Portrait:
                    Screen.orientation = ScreenOrientation.Portrait;
                    break;
            }
        }
    }
}
