/*
 * Scene singleton that creates the Game model and exposes it, the hero view and the gem prefab
 * through static accessors. Awake sets the instance before constructing Game, because Game's
 * constructor reads GameCore.Hero. Any static accessor used before this Awake dereferences a null
 * instance. The class also selects the tk2d asset platform and guards the first start of a round.
 */
using UnityEngine;

public class GameCore : MonoBehaviour {

    public HeroView hero;
    public GameObject gemPrefab;
    private bool gameAlreadyStarted;

    private IGame game;

    private static GameCore instance = null;
    public static GameCore Instance {
        get {
            return instance;
        }
    }

    public static IGame Game {
        get {
            return instance.game;
        }
    }

    public static HeroView Hero {
        get {
            return instance.hero;
        }
    }

    public static GameObject GemPrefab
    {
        get
        {
            return instance.gemPrefab;
        }
    }

    public static bool GameAlreadyStarted
    {
        get
        {
            return instance.gameAlreadyStarted;
        }
        set
        {
            instance.gameAlreadyStarted = value;
        }
    }


    public bool runGameOnBackground;

    // Use this for initialization
    void Awake () {
        if (runGameOnBackground) {
            Application.runInBackground = true;
        }
        instance = this;

        game = new Game();
        SetCurrentPlatform();
        GameAlreadyStarted = false;
	}

    /// <summary>
    /// This method sets 1x as the current platform on the editor, desktop, web and Android players.
    /// </summary>
    void SetCurrentPlatform() {
        
        #region EDITOR AND PLAYERS
        // Desktop, web and editor players use the 1x platform, and Android uses 1x in both its
        // tablet and phone branches. Any other platform leaves tk2dSystem.CurrentPlatform
        // unchanged.
        if (Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsPlayer
            || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsWebPlayer
            || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer) {
            tk2dSystem.CurrentPlatform = "1x";
        }
        #endregion

        #region ANDROID
        else if (Application.platform == RuntimePlatform.Android) {
            if (instance.IsTablet()) {
                tk2dSystem.CurrentPlatform = "1x";
            }
            else {
                tk2dSystem.CurrentPlatform = "1x";
            }
        }
        #endregion
    }

    /// <summary>
    /// Works out the screen diagonal in inches from pixel size divided by dpi; 6 inches or more
    /// counts as a tablet. Example: 1080x1920 at 440 dpi gives about 2.45 by 4.36 inches, a
    /// diagonal near 5.0, so the result is false. Non-mobile platforms return true.
    /// </summary>
    bool IsTablet() {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            float width = Screen.width / Screen.dpi;
            float height = Screen.height / Screen.dpi;
            double diagonal = Mathf.Sqrt(Mathf.Pow(width, 2) + Mathf.Pow(height, 2));
            if (diagonal >= 6.0) {
                return true;
            }
            else {
                return false;
            }
        }
        else {
            return true;
        }
    }

    /// <summary>
    /// Only the first call after Awake clears IsGameOver, which raises OnGameOverChanged(false).
    /// Later calls do nothing while GameAlreadyStarted stays true.
    /// </summary>
    public static void StartGame() {
        if (!GameAlreadyStarted)
        {
            GameCore.Game.IsGameOver = false;
            GameAlreadyStarted = true;
        }
    }
}
