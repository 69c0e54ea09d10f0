/*
 * Moves the hero by touch or left mouse button and decides when a tap starts, plays or restarts a
 * round. Update turns each touch or mouse event into a screen position and an InputPhase and
 * passes it to ProcessInput. ProcessInput drops any input that lands on a GUI collider, then
 * raycasts for ground, NGUI and hero hits and sends the phase to the Do…Process handlers. These
 * handlers share targetPos, isOkToMove and the game-over state in GameCore.Game. While the game is
 * not over and the last input hit ground, Follow puts the hero on targetPos.
 */
using UnityEngine;
using System.Collections;

public class HeroMovement : MonoBehaviour 
{
	public TutorialController tutorialController;
	float speed;
	public float maxSpeed;
	private UICamera[] guiCameras;

	/// <summary>
	/// Used with a 3D Physics.Raycast through every UICamera, while the other three masks go to
	/// Physics2D raycasts.
	/// </summary>
	public LayerMask guiLayerMask;
    public LayerMask tk2dLayerMask;
    public LayerMask nguiLayerMask;
    public LayerMask heroLayerMask;

    public Camera nguiCamera;
    public Camera toolkit2dCamera;

    /// <summary>
    /// World point from toolkit2dCamera; FollowMouse places the hero 0.9 units above it.
    /// </summary>
    private Vector3 targetPos;

	private RaycastHit2D groundHit;
	/// <summary>
	/// Comes from the most recent input event only, and decides in Update whether Follow runs.
	/// </summary>
	private bool isGroundTouched;
    
    private RaycastHit2D nguiHit;
    private bool isNguiTouched;

    private RaycastHit2D heroHit;
    private bool isHeroTouched;

    public bool startMoving;

	/// <summary>
	/// Set by a hero hit or Move and cleared by DoEndProcess; FollowMouse and HandlePause read it.
	/// </summary>
	public bool isOkToMove;

    Vector3 initialTarget;
    /// <summary>
    /// Becomes true 0.5 s after the first game-over tap, and goes false once a restart begins.
    /// </summary>
    bool OkToReset;

    enum InputPhase
    {
        Began,
        Moved,
        Ended
    }

    void Start() 
	{
		Initialize();
		AddEventListener();
	}

	/// <summary>
	/// Sets speed to maxSpeed and clears the restart flags, so a new round needs a fresh 0.5 s
	/// delay before a tap can restart it.
	/// </summary>
	public void Initialize()
    {
        IsResetDelayClicked = false;
        speed = maxSpeed;

        played = false;
        isTapToContinueActivated = false;
    }

    private void AddEventListener()
    {
        GameCore.Game.OnGameOverChanged += HandleOnGameOverChanged;
    }

    private void RemoveEventListener()
    {
        GameCore.Game.OnGameOverChanged -= HandleOnGameOverChanged;
    }

	void OnDestroy()
	{
		RemoveEventListener();
	}

    /// <summary>
    /// Shows the tutorial's dashed circle whenever the game is not over and hides it when it is.
    /// </summary>
    void HandleOnGameOverChanged(bool isGameOver)
    {
        if(isGameOver)
        {
            tutorialController.DashedCircle.SetActive(false);
        } else 
        {
            tutorialController.DashedCircle.SetActive(true);
        }
    }

	/// <summary>
	/// Input is handled before the game-over check, so taps can still restart the level after a
	/// loss. Only Follow stops.
	/// </summary>
	void Update()
	{
        //Touch input
        for (int i = Input.touchCount - 1; i >= 0; i--) 
        {
            // Touches count only when exactly one finger is down, so the loop handles index 0 at
            // most.
            if (Input.touchCount == 1)
            {
                touch = Input.GetTouch(i);
                if (touch.phase == TouchPhase.Began)
                {
                    ProcessInput(touch.position, InputPhase.Began);
                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    ProcessInput(touch.position, InputPhase.Ended);
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    ProcessInput(touch.position, InputPhase.Moved);
                }
            }
        }

        //PC Input Mouse Click
        if (Input.touchCount <= 1)
        {
            if (Input.GetMouseButtonDown(0))
            {
                ProcessInput(Input.mousePosition, InputPhase.Began);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                ProcessInput(Input.mousePosition, InputPhase.Ended);
            }
            else if (Input.GetMouseButton(0))
            {
                ProcessInput(Input.mousePosition, InputPhase.Moved);
            }
        }

        if (GameCore.Game.IsGameOver)
        {
            return;
        }

        if (isGroundTouched)
        {
            Follow();
        }
    }

    void ProcessInput(Vector3 inputPosition, InputPhase phase)
    {
        ProcessInput(new Vector2(inputPosition.x, inputPosition.y), phase);
    }


	#region Mouse Input

    /// <summary>
    /// Finds every UICamera again on each call; a hit from any of them on guiLayerMask drops the
    /// input. Ground and hero rays use Camera.main, and the NGUI ray uses nguiCamera. A hero hit
    /// sets isOkToMove, but a miss leaves it as it was.
    /// </summary>
    void ProcessInput(Vector2 inputPosition, InputPhase phase)
    {
        guiCameras = (UICamera[])FindObjectsOfType(typeof(UICamera));
        int counter = guiCameras.Length;

        while(--counter >= 0)
        {
            Camera camera = guiCameras[counter].GetComponent<Camera>();

            Ray guiRay = camera.ScreenPointToRay(inputPosition);
            if(Physics.Raycast(guiRay, Mathf.Infinity, guiLayerMask))
            {
                return;
            }
        }

        Ray ray = Camera.main.ScreenPointToRay(inputPosition);
        Ray nguiRay = nguiCamera.ScreenPointToRay(inputPosition);

        groundHit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity, tk2dLayerMask.value);
        isGroundTouched = null != groundHit.collider;

        nguiHit = Physics2D.Raycast(nguiRay.origin, nguiRay.direction, Mathf.Infinity, nguiLayerMask.value);
        isNguiTouched = null != nguiHit.collider;

        heroHit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity, heroLayerMask.value);
        isHeroTouched = null != heroHit.collider;

        if(isHeroTouched)
        {
            isOkToMove = true;
        }

        switch (phase)
        {
            case InputPhase.Began:

                // Both checks run on the same Began, so one tap can call DoBeganProcess and then
                // DoTapToContinueProcess.
                if(isOkToMove && !isNguiTouched && GameCore.Game.IsGameOver)
                {
                    DoBeganProcess(inputPosition);
                }

                if (!isNguiTouched && GameCore.GameAlreadyStarted)
                {
                    DoTapToContinueProcess(inputPosition);
                }

                break;
            case InputPhase.Ended:
                if (!isNguiTouched && GameCore.GameAlreadyStarted)
                {
                    DoEndProcess();
                }
                break;
            // Moved input is handled even when it lies over an NGUI element.
            case InputPhase.Moved:
                DoMovedProcess(inputPosition);
                break;
                default:
                break;
        }
    }

    /// <summary>
    /// Makes sure the ResetDelayClick coroutine starts only once until Initialize clears this flag.
    /// </summary>
    bool IsResetDelayClicked = false;
    
    /// <summary>
    /// During game over, the first tap starts a 0.5 s timer. A later tap restarts only when
    /// OkToReset and isTapToContinueActivated are both true. During play, it hides the tutorial and
    /// moves the target to the tap.
    /// </summary>
    void DoTapToContinueProcess(Vector2 inputPosition)
    {
        if(GameCore.Game.IsGameOver)
        {
            if (!IsResetDelayClicked)
            {
                StartCoroutine(ResetDelayClick());
                IsResetDelayClicked = true;
            }

            if (OkToReset && isTapToContinueActivated)
            {
                Fader.SetupAsSquaredFader(10);
                // The screen fades to black over 1 s, holds for 1 s, reloads the current level and
                // fades back over 1 s. DelayBGM starts music 2 s after the tap.
                Fader.Instance.SetColor(Color.black).FadeIn(1f).Pause(1f).LoadLevel(Application.loadedLevel).FadeOut(1f);

                SoundAndMusicController.PlaySFX(SFX.smw_pipe);
                StartCoroutine(DelayBGM());
                OkToReset = false;
            }
        } else 
        {
            tutorialController.gameObject.SetActive(false);
            tutorialController.DashedCircle.SetActive(false);

            targetPos = inputPosition;
            targetPos = toolkit2dCamera.ScreenToWorldPoint(targetPos);
            Move();
        }
    }

    /// <summary>
    /// Records the finger id of the last stored touch, which DoMovedProcess compares against.
    /// </summary>
    void DoBeganProcess(Vector2 inputPosition)
    {
        currentFingerID = touch.fingerId;

        tutorialController.DashedCircle.SetActive(false);
        GameCore.StartGame();
    }

    IEnumerator DelayBGM()
    {
        yield return new WaitForSeconds(2f);
        SoundAndMusicController.PlayBGM(BGM.pamgaea, false);
    }

    IEnumerator ResetDelayClick()
    {
        yield return new WaitForSeconds(0.5f);
        OkToReset = true;
    }

    public void Move()
    {
        isOkToMove = true;
    }

    /// <summary>
    /// Brings the dashed circle back during play. Clearing isOkToMove stops FollowMouse until the
    /// hero is touched or tapped toward again.
    /// </summary>
    void DoEndProcess()
    {
        if(GameCore.Game.IsGameOver)
        {
            tutorialController.DashedCircle.SetActive(false);
        } else 
        {
            tutorialController.DashedCircle.SetActive(true);
        }

        isOkToMove = false;
    }

    /// <summary>
    /// A Moved event from a finger id other than the one recorded in DoBeganProcess ends the game.
    /// </summary>
    void DoMovedProcess(Vector2 inputPosition)
    {
        if(GameCore.Game.IsGameOver)
        {
            return;
        }

        targetPos = inputPosition;
        targetPos = toolkit2dCamera.ScreenToWorldPoint(targetPos);

        if (currentFingerID != touch.fingerId)
        {
            GameCore.Game.IsGameOver = true;
        }
    }
	#endregion

	void Follow()
	{
		FollowMouse();
    }

    /// <summary>
    /// Keeps the hero's own z. For example, a target of (2, 3) puts the hero at (2, 3.9).
    /// </summary>
    void FollowMouse() 
    {
        if (isOkToMove)
        {
            transform.position = new Vector3(targetPos.x, targetPos.y + 0.9f, transform.position.z);
        }
    }

    /// <summary>
    /// Each call moves Time.timeScale 40% of the way toward 1 while isOkToMove is true, or toward 0
    /// otherwise, and snaps at 0.9 or 0.01. For example, 0.5 goes to 0.7, then 0.82, then 0.892,
    /// then 0.9352, and then to 1.
    /// </summary>
    void HandlePause()
    {
        if (GameCore.Game.IsGameOver)
        {
            return;
        }

        if (isOkToMove)
        {
            if (Time.timeScale < 0.9f)
            {
                Time.timeScale = Mathf.Lerp(Time.timeScale, 1f, 0.4f);
            }
            else
            {
                Time.timeScale = 1;
            }
        } else 
        {
            if (Time.timeScale > 0.01f)
            {
                Time.timeScale = Mathf.Lerp(Time.timeScale, 0f, 0.4f);
            }
            else
            {
                Time.timeScale = 0;
            }
        }
    }

    int currentFingerID;
    public bool alreadyShownDontLetMeGo;

    bool played;
    /// <summary>
    /// Reset to false in Initialize; it must be true for a game-over tap to restart the level.
    /// </summary>
    public bool isTapToContinueActivated;

    /// <summary>
    /// The last touch read in Update. It keeps its value across frames, and mouse-driven handlers
    /// also read it.
    /// </summary>
    Touch touch;
}
