/*
 * Turns the hero's vertical distance from a reference object into score during a round, shows it
 * on a label, and spawns marker lines at round scores and at the saved best score. Update runs
 * only while the game is not over and only when the distance score has changed. It moves pending
 * bonuses into Game.Score under separate rules for each side of the reference. The label is shown
 * when a round starts and hidden at game over. The _Dummy fields repeat the same bookkeeping for a
 * second object.
 */
using UnityEngine;

public class GameScoreController : MonoBehaviour {

    public UILabel scoreLabel;
    public GameObject scoreLineHolderPrefab;
    public GameObject bestScoreLineHolderPrefab;

    public GameObject backgroundToScore;
    public GameObject heroDummyScore;
    Vector3 initialPosition;
    int counter;
    float previousScore, previousScore2;
    int oldScore;

    /// <summary>
    /// Bookkeeping for the main hero. It records the base distance on first going below the
    /// reference and the largest pending bonus on each side; a bonus is added to Game.Score on a
    /// later side change.
    /// </summary>
    public int highestDistance, highestBelowDistance, changeDistance;
    int previousDistanceScore;
    public bool chargeBelow;
    public int scoreToAddBelow, scoreToAddAbove;

    private int DummyScore;
    public int highestDistance_Dummy, highestBelowDistance_Dummy, changeDistance_Dummy;
    int previousDistanceScore_Dummy;
    public bool chargeBelow_Dummy;
    public int scoreToAddBelow_Dummy, scoreToAddAbove_Dummy;

    private bool isBestScoreLineShown;

    /// <summary>
    /// Set once the hero is at or above the reference. After that, Update no longer updates the
    /// label or the below bonus while the hero is below.
    /// </summary>
    public bool isAlreadyCrossedAbove;
    // Use this for initialization
    void Start() {
        scoreToAddBelow = 0;
        isAlreadyCrossedAbove = false;
        highestBelowDistance = 0;
        chargeBelow = true;
        isBestScoreLineShown = false;
        initialPosition = gameObject.transform.position;
        changeDistance = GetDistanceScore();
        AddEventListener();
    }

    void OnDisable() {
        RemoveEventListener();
    }

    void AddEventListener() {
        GameCore.Game.OnGameOverChanged += HandleOnGameOverChanged;
    }

    void RemoveEventListener() {
        GameCore.Game.OnGameOverChanged -= HandleOnGameOverChanged;
    }

    void HandleOnGameOverChanged(bool isGameOver) {
        if (isGameOver) {
            SetScore();
            counter = 0;
        }
        else {
            StartScoring();
        }
    }

    void SetScore() {
        scoreLabel.gameObject.SetActive(false);
    }

    void StartScoring() {
        scoreLabel.gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update() {
        if (GameCore.Game.IsGameOver) {
            return;
        }
        if(GetDistanceScore() != previousDistanceScore) {
            previousDistanceScore = GetDistanceScore();
            // Below the reference, before the hero has been above. On the first frame with
            // chargeBelow set, the pending above bonus is banked and the current distance becomes
            // the base. The below bonus is base minus current distance, and only its maximum is
            // kept. Example: with base 4, a current distance of 10 gives -6 and the bonus keeps
            // its old maximum; a distance of 2 gives 2.
            if (GameCore.Hero.gameObject.transform.position.y < backgroundToScore.transform.position.y) {
                int tempoBelow = highestBelowDistance - GetDistanceScore();
                // Here scoreToAddBelow_Dummy only carries the raw difference into the score-line
                // check.
                scoreToAddBelow_Dummy = tempoBelow;
                HandleScoreLine(GameCore.Game.Score + scoreToAddBelow_Dummy);
                if (!isAlreadyCrossedAbove) {
                    if (chargeBelow) {
                        GameCore.Game.Score += scoreToAddAbove;
                        scoreToAddAbove = 0;
                        scoreToAddAbove_Dummy = scoreToAddAbove;
                        highestBelowDistance = GetDistanceScore();
                        chargeBelow = false;
                    }

                    if (tempoBelow > scoreToAddBelow) {
                        scoreToAddBelow = tempoBelow;
                    }

                    scoreLabel.text = string.Format("{0}", GameCore.Game.Score + scoreToAddBelow);
                }
            }
            else {
                // At or above the reference, any pending below bonus is banked and the base is
                // cleared. The above bonus keeps the largest distance reached, and the label shows
                // Score plus that bonus. Example: with Score at 120, a distance that rises to 30
                // and then falls to 25 keeps 30, so the label shows 150.
                isAlreadyCrossedAbove = true;
                GameCore.Game.Score += scoreToAddBelow;
                scoreToAddBelow = 0;
                scoreToAddBelow_Dummy = scoreToAddBelow;
                highestBelowDistance = 0;
                int tempoAbove = GetDistanceScore();
                scoreToAddAbove_Dummy = tempoAbove;

                if (tempoAbove > scoreToAddAbove) {
                    scoreToAddAbove = tempoAbove;
                }

                scoreLabel.text = string.Format("{0}", GameCore.Game.Score + scoreToAddAbove);

                HandleScoreLine(GameCore.Game.Score + scoreToAddAbove_Dummy);
            }
        }
    }

    /// <summary>
    /// Markers use the score plus 40, so they appear ahead of the hero. A regular line spawns when
    /// that value is a nonzero multiple of 100 that has not yet been marked, 10 units above the
    /// hero's local y. Example: a currentScore of 60 gives 100 and spawns a line labelled 100.
    /// </summary>
    void HandleScoreLine(int currentScore) {
        int lineScore = currentScore + 40;
        if (lineScore % 100f == 0 && lineScore != 0 && previousScore != lineScore) {
            GameObject scoreLineHolder = (GameObject)Instantiate(scoreLineHolderPrefab);
            scoreLineHolder.transform.position = new Vector3(0f, GameCore.Hero.gameObject.transform.localPosition.y + 10f, 0f);
            scoreLineHolder.GetComponent<ScoreLineController>().score = lineScore;
            previousScore = lineScore;
        }

        // The best-score line appears at most once per Start, when the look-ahead value reaches a
        // nonzero saved best. Example: with a best of 250, a currentScore of 210 gives 250 and
        // spawns the line.
        if (lineScore >= GameCore.Game.BestScore && GameCore.Game.BestScore != 0 && previousScore2 != lineScore && isBestScoreLineShown == false) {
            GameObject scoreLineHolder = (GameObject)Instantiate(bestScoreLineHolderPrefab);
            scoreLineHolder.transform.position = new Vector3(0f, GameCore.Hero.gameObject.transform.localPosition.y + 10f, 0f);
            isBestScoreLineShown = true;
            previousScore2 = lineScore;
        }
    }

    void HandleGameSpeedByScore() {
        // Reads the score back from the label text. Convert.ToInt32 throws FormatException if the
        // text is not an integer.
        int score = System.Convert.ToInt32(scoreLabel.text);
        if (score >= 300) {
            GameCore.Game.GameSpeed = 3.4f;
        }
        else if (score >= 600) {
            GameCore.Game.GameSpeed = 3.6f;
        }
        else if (score >= 800) {
            GameCore.Game.GameSpeed = 3.8f;
        }
        else if (score >= 100) {
            GameCore.Game.GameSpeed = 4f;
        }
    }

    /// <summary>
    /// Applies the same banking as Update to the dummy object and adds it to DummyScore, without
    /// updating the label. chargeBelow_Dummy is set again on every frame above the reference, so
    /// each new descent banks the above bonus again.
    /// </summary>
    void ProcessDummyScore() {
        if (GetDistanceDummyScore() != previousDistanceScore_Dummy) {
            previousDistanceScore_Dummy = GetDistanceDummyScore();
            
            if (heroDummyScore.transform.position.y < backgroundToScore.transform.position.y) {
                if (chargeBelow_Dummy) {
                    DummyScore += scoreToAddAbove_Dummy;
                    scoreToAddAbove_Dummy = 0;
                    highestBelowDistance_Dummy = GetDistanceDummyScore();
                    chargeBelow_Dummy = false;
                }
                int tempoBelow = highestBelowDistance_Dummy - GetDistanceDummyScore();
                if (tempoBelow > scoreToAddBelow_Dummy) {
                    scoreToAddBelow_Dummy = tempoBelow;
                }
            }
            else {
                chargeBelow_Dummy = true;
                DummyScore += scoreToAddBelow_Dummy;
                scoreToAddBelow_Dummy = 0;
                highestBelowDistance_Dummy = 0;
                int tempoAbove = GetDistanceDummyScore();
                if (tempoAbove > scoreToAddAbove_Dummy) {
                    scoreToAddAbove_Dummy = tempoAbove;
                }
            }
        }
    }

	//make this public because score needs to show something when the game is not yet playable
	public int GetDistanceScore () {
        float difficultyIncrease = 5f;
        // Only the y difference counts, because x and z are zeroed. Vector3.Distance is unsigned,
        // so the side of the reference is decided by comparing y elsewhere. The result is scaled
        // by 5 and truncated: 12.3 units apart gives 61.
        int distance = (int)(Vector3.Distance(new Vector3(0f, GameCore.Hero.gameObject.transform.position.y, 0f), new Vector3(0f, backgroundToScore.transform.position.y, 0f)) * difficultyIncrease);
        return distance;
    }

    public int GetDistanceDummyScore() {
        float difficultyIncrease = 5f;
        int distance = (int)(Vector3.Distance(new Vector3(0f, heroDummyScore.transform.position.y, 0f), new Vector3(0f, backgroundToScore.transform.position.y, 0f)) * difficultyIncrease);
        return distance;
    }
}
