/*
 * Spawns obstacle patterns from prefabs set in the inspector, picking a difficulty tier from the
 * current GameCore score. Awake registers the single instance that static SummonPattern and
 * PatternsSummoned rely on. Start hooks the game-over event: ending a game clears the tracked
 * list, and leaving game-over queues a summon. Each summon waits half a second in a coroutine,
 * picks a tier, and a tier method then instantiates one random prefab at a fixed height and
 * records it. Tiers 1 to 3 share one last-roll field so that the same roll number does not come
 * twice in a row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PatternController : MonoBehaviour {

    #region Static Field & Properties
    /// <summary>
    /// Set in Awake; if several PatternController objects exist, whichever runs Awake last replaces
    /// the others for every static caller.
    /// </summary>
    private static PatternController instance;
    public static PatternController Instance
    {
        get
        {
            return instance;
        }
    }

    private List<GameObject> patternsSummoned;
    /// <summary>
    /// Reads through instance, so it throws a NullReferenceException if used before any Awake has
    /// run.
    /// </summary>
    public static List<GameObject> PatternsSummoned
    {
        get { return instance.patternsSummoned; }
    }
    #endregion

	#region Inspector Field
    /// <summary>
    /// All 37 slots are used, each by exactly one case in one tier method, and the numbering does
    /// not follow the roll order (Tier1 roll 2 uses pattern12Prefab). Instantiate is called on them
    /// with no null check, so every slot a tier can roll must be assigned.
    /// </summary>
    public GameObject pattern1Prefab;
    public GameObject pattern2Prefab;
    public GameObject pattern3Prefab;
    public GameObject pattern4Prefab;
    public GameObject pattern5Prefab;
    public GameObject pattern6Prefab;
    public GameObject pattern7Prefab;
    public GameObject pattern8Prefab;
    public GameObject pattern9Prefab;
    public GameObject pattern10Prefab;
    public GameObject pattern11Prefab;
    public GameObject pattern12Prefab;
    public GameObject pattern13Prefab;
    public GameObject pattern14Prefab;
    public GameObject pattern15Prefab;
    public GameObject pattern16Prefab;
    public GameObject pattern17Prefab;
    public GameObject pattern18Prefab;
    public GameObject pattern19Prefab;
    public GameObject pattern20Prefab;
    public GameObject pattern21Prefab;
    public GameObject pattern22Prefab;
    public GameObject pattern23Prefab;
    public GameObject pattern24Prefab;
    public GameObject pattern25Prefab;
    public GameObject pattern26Prefab;
    public GameObject pattern27Prefab;
    public GameObject pattern28Prefab;
    public GameObject pattern29Prefab;
    public GameObject pattern30Prefab;
    public GameObject pattern31Prefab;
    public GameObject pattern32Prefab;
    public GameObject pattern33Prefab;
    public GameObject pattern34Prefab;
    public GameObject pattern35Prefab;
    public GameObject pattern36Prefab;
    public GameObject pattern37Prefab;
    #endregion

    #region LifeCycle
    void Awake()
    {
        // Setting instance and the list in Awake means both exist before Start subscribes and
        // before any summon can add to the list.
        instance = this;
        patternsSummoned = new List<GameObject>();
    }

    // Use this for initialization
    void Start()
    {
        // Every change of the game-over flag is routed to the handler below; GameCore.Game must
        // already exist when Start runs.
        GameCore.Game.OnGameOverChanged +=  HandleOnGameOverChanged;
    }

    private void HandleOnGameOverChanged(bool isGameOver)
    {
        if(isGameOver)
        {
            // Clear only drops the references; the spawned pattern objects are neither destroyed
            // nor hidden here.
            patternsSummoned.Clear();
        }
        else
        {
	        // Leaving game-over starts the first summon of the new run.
	        SummonPattern();
        }
    }

    #endregion

    #region Params
    /// <summary>
    /// Last roll number from Tier1, Tier2 or Tier3, compared against the next roll in any of them,
    /// so a Tier1 roll of 3 also blocks 3 as the next Tier2 or Tier3 roll. It starts at 0, which no
    /// roll produces, so the first roll is never rejected.
    /// </summary>
    private int previousSummondedPattern = 0;
    private int currentSummondedPattern = 0;
    #endregion

    #region Summoning
    /// <summary>
    /// Only queues a coroutine on the instance, so the pattern appears 0.5 seconds later, not on
    /// return; calls in quick succession each queue their own summon.
    /// </summary>
    public static void SummonPattern()
    {
        instance.CreateSummonDelay();
    }

    private void CreateSummonDelay()
    {
        // Unity stops this coroutine if this GameObject is deactivated or destroyed during the
        // wait, and then no pattern is spawned.
        StartCoroutine(SummonDelay());
    }

    IEnumerator SummonDelay()
    {
        yield return new WaitForSeconds(0.5f);
        instance.ProcessSummon();
    }

    void ProcessSummon()
    {
        int choosetier = 1;

        // Score bands: below 200 gives tier 1, below 500 tier 2, below 800 tier 3, below 1000 tier
        // 4. For example, a score of 650 fails the first two tests and passes the third, giving
        // tier 3.
        if(GameCore.Game.Score < 200)
        {
            choosetier = 1;
        }
        else if(GameCore.Game.Score < 500)
        {
            choosetier = 2;
        }
        else if(GameCore.Game.Score < 800)
        {
            choosetier = 3;
        }
        else if(GameCore.Game.Score < 1000)
        {
            choosetier = 4;
        }
        else if(GameCore.Game.Score < 1000)
        {
            choosetier = Random.Range(2, 5);
        }
        else
        {
            // Integer Random.Range excludes its upper bound, so from a score of 1000 upward each
            // summon is tier 3 or 4 with equal chance.
            choosetier = Random.Range(3, 5);
        }


        switch ( choosetier )
        {
            //Tier 1
            case 1:
                Tier1();
                break;

            //Tier 2
            case 2:
                Tier2();
                break;

            //Tier 3
            case 3:
                Tier3();
                break;

            //Tier 4
            case 4:
                Tier4();
                break;

            // choosetier is always 1 to 4 by this point, so the default only acts as a fallback to
            // Tier1.
            default:
                Tier1();
                break;
        }
    }

    /// <summary>
    /// Random.Range(1, 9) yields 1 to 8, and each roll maps to one prefab and spawn height.
    /// </summary>
    private void Tier1()
    {
        //Random Pattern
        int value = Random.Range(1, 9);
        bool hasPosition = false;
        GameObject newPattern = null;

        // A repeated roll rerolls through recursion and returns at once, so only the innermost
        // call spawns and records a pattern; each retry repeats with chance 1 in 8.
        if (previousSummondedPattern == value)
        {
            Tier1();
            return;
        }
        else
        {
            // Recorded before spawning, so the next summon in tiers 1 to 3 compares against this
            // roll.
            previousSummondedPattern = value;
        }

        switch ( value )
        {
            case 1:
                newPattern = (GameObject)Instantiate(pattern1Prefab);
                // Every spawn sits at x = 0 and z = 0; only the height differs per prefab.
                newPattern.transform.position = new Vector3(0f, 6.3f, 0f);
                hasPosition = true;
                break;

            case 2:
                newPattern = (GameObject)Instantiate(pattern12Prefab);
                newPattern.transform.position = new Vector3(0f, 8.2f, 0f);
                hasPosition = true;
                break;

            case 3:
                newPattern = (GameObject)Instantiate(pattern13Prefab);
                newPattern.transform.position = new Vector3(0f, -0.21f, 0f);
                hasPosition = true;
                break;

            case 4:
                newPattern = (GameObject)Instantiate(pattern10Prefab);
                break;

            case 5:
                newPattern = (GameObject)Instantiate(pattern6Prefab);
                newPattern.transform.position = new Vector3(0f, 9f, 0f);
                hasPosition = true;
                break;

            case 6:
                newPattern = (GameObject)Instantiate(pattern4Prefab);
                newPattern.transform.position = new Vector3(0f, 9.5f, 0f);
                hasPosition = true;
                break;

            case 7:
                newPattern = (GameObject)Instantiate(pattern2Prefab);
                newPattern.transform.position = new Vector3(0f, 7.8f, 0f);
                hasPosition = true;
                break;

            case 8:
                newPattern = (GameObject)Instantiate(pattern35Prefab);
                newPattern.transform.position = new Vector3(0f, 9.2f, 0f);
                hasPosition = true;
                break;
        }

        // Cases that leave hasPosition false get height 11; in Tier1 that is only roll 4.
        if(!hasPosition)
        {
            newPattern.transform.position = new Vector3(0f, 11f, 0f);
        }

        // Adds to this instance's list through the static property; this list is what game-over
        // clears.
        PatternsSummoned.Add(newPattern);
    }

    /// <summary>
    /// Same scheme as Tier1 over rolls 1 to 11; rolls 3 and 7 set no position and take the
    /// height-11 fallback.
    /// </summary>
    private void Tier2()
    {
        //Random Pattern
        int value = Random.Range(1, 12);
        bool hasPosition = false;
        GameObject newPattern = null;

        // With 11 outcomes, each roll matches the previous one with chance 1 in 11, triggering a
        // recursive reroll.
        if (previousSummondedPattern == value)
        {
            Tier2();
            return;
        }
        else
        {
            previousSummondedPattern = value;
        }

        switch ( value )
        {

            case 1:
                newPattern = (GameObject)Instantiate(pattern16Prefab);
                newPattern.transform.position = new Vector3(0f, 13.5f, 0f);
                hasPosition = true;
                break;

            case 2:
                newPattern = (GameObject)Instantiate(pattern17Prefab);
                newPattern.transform.position = new Vector3(0f, 9.7f, 0f);
                hasPosition = true;
                break;

            case 3:
                newPattern = (GameObject)Instantiate(pattern7Prefab);
                break;

            case 4:
                newPattern = (GameObject)Instantiate(pattern11Prefab);
                newPattern.transform.position = new Vector3(0f, 8.5f, 0f);
                hasPosition = true;
                break;

            case 5:
                newPattern = (GameObject)Instantiate(pattern14Prefab);
                // Rolls 5 and 11 place their prefab at the world origin instead of above it.
                newPattern.transform.position = new Vector3(0f, 0f, 0f);
                hasPosition = true;
                break;

            case 6:
                newPattern = (GameObject)Instantiate(pattern15Prefab);
                newPattern.transform.position = new Vector3(0f, 8.5f, 0f);
                hasPosition = true;
                break;


            case 7:
                newPattern = (GameObject)Instantiate(pattern3Prefab);
                break;

            case 8:
                newPattern = (GameObject)Instantiate(pattern5Prefab);
                newPattern.transform.position = new Vector3(0f, 8f, 0f);
                hasPosition = true;
                break;

            case 9:
                newPattern = (GameObject)Instantiate(pattern19Prefab);
                newPattern.transform.position = new Vector3(0f, 6.5f, 0f);
                hasPosition = true;
                break;

            case 10:
                newPattern = (GameObject)Instantiate(pattern22Prefab);
                newPattern.transform.position = new Vector3(0f, 7f, 0f);
                hasPosition = true;
                break;

            case 11:
                newPattern = (GameObject)Instantiate(pattern27Prefab);
                newPattern.transform.position = new Vector3(0f, 0f, 0f);
                hasPosition = true;
                break;
        }

        if(!hasPosition)
        {
            newPattern.transform.position = new Vector3(0f, 11f, 0f);
        }

        PatternsSummoned.Add(newPattern);
    }

    /// <summary>
    /// Rolls 1 to 12, and every case sets its own height, so the fallback below does not change any
    /// Tier3 spawn.
    /// </summary>
    private void Tier3()
    {
        //Random Pattern
        int value = Random.Range(1, 13);
        bool hasPosition = false;
        GameObject newPattern = null;

        if (previousSummondedPattern == value)
        {
            Tier3();
            return;
        }
        else
        {
            previousSummondedPattern = value;
        }

        // Roll 10 is placed at the origin; the rest are placed between 6.5 and 18 units up.
        switch ( value )
        {

            case 1:
                newPattern = (GameObject)Instantiate(pattern8Prefab);
                newPattern.transform.position = new Vector3(0f, 18f, 0f);
                hasPosition = true;
                break;

            case 2:
                newPattern = (GameObject)Instantiate(pattern9Prefab);
                newPattern.transform.position = new Vector3(0f, 7.5f, 0f);
                hasPosition = true;
                break;

            case 3:
                newPattern = (GameObject)Instantiate(pattern18Prefab);
                newPattern.transform.position = new Vector3(0f, 6.8f, 0f);
                hasPosition = true;
                break;

            case 4:
                newPattern = (GameObject)Instantiate(pattern20Prefab);
                newPattern.transform.position = new Vector3(0f, 6.8f, 0f);
                hasPosition = true;
                break;

            case 5:
                newPattern = (GameObject)Instantiate(pattern21Prefab);
                newPattern.transform.position = new Vector3(0f, 10f, 0f);
                hasPosition = true;
                break;

            case 6:
                newPattern = (GameObject)Instantiate(pattern23Prefab);
                newPattern.transform.position = new Vector3(0f, 6.5f, 0f);
                hasPosition = true;
                break;

            case 7:
                newPattern = (GameObject)Instantiate(pattern24Prefab);
                newPattern.transform.position = new Vector3(0f, 7.7f, 0f);
                hasPosition = true;
                break;

            case 8:
                newPattern = (GameObject)Instantiate(pattern25Prefab);
                newPattern.transform.position = new Vector3(0f, 6.5f, 0f);
                hasPosition = true;
                break;

            case 9:
                newPattern = (GameObject)Instantiate(pattern26Prefab);
                newPattern.transform.position = new Vector3(0f, 10f, 0f);
                hasPosition = true;
                break;

            case 10:
                newPattern = (GameObject)Instantiate(pattern28Prefab);
                newPattern.transform.position = new Vector3(0f, 0f, 0f);
                hasPosition = true;
                break;

            case 11:
                newPattern = (GameObject)Instantiate(pattern29Prefab);
                newPattern.transform.position = new Vector3(0f, 9f, 0f);
                hasPosition = true;
                break;

            case 12:
                newPattern = (GameObject)Instantiate(pattern31Prefab);
                newPattern.transform.position = new Vector3(0f, 9f, 0f);
                hasPosition = true;
                break;
        }

        if(!hasPosition)
        {
            newPattern.transform.position = new Vector3(0f, 11f, 0f);
        }

        PatternsSummoned.Add(newPattern);
    }

    /// <summary>
    /// Rolls 1 to 6 and, unlike the other tiers, neither reads nor writes previousSummondedPattern,
    /// so the same Tier4 pattern can come twice in a row and the next Tier1 to Tier3 check still
    /// sees the last roll from those tiers.
    /// </summary>
    private void Tier4()
    {
        //Random Pattern
        int value = Random.Range(1, 7);
        bool hasPosition = false;
        GameObject newPattern = null;

        // Every case sets a height between 7 and 14, so the height-11 fallback does not apply to
        // Tier4 spawns.
        switch ( value )
        {
            case 1:
                newPattern = (GameObject)Instantiate(pattern30Prefab);
                newPattern.transform.position = new Vector3(0f, 14f, 0f);
                hasPosition = true;
                break;

            case 2:
                newPattern = (GameObject)Instantiate(pattern32Prefab);
                newPattern.transform.position = new Vector3(0f, 9f, 0f);
                hasPosition = true;
                break;

            case 3:
                newPattern = (GameObject)Instantiate(pattern33Prefab);
                newPattern.transform.position = new Vector3(0f, 8f, 0f);
                hasPosition = true;
                break;

            case 4:
                newPattern = (GameObject)Instantiate(pattern34Prefab);
                newPattern.transform.position = new Vector3(0f, 7f, 0f);
                hasPosition = true;
                break;

            case 5:
                newPattern = (GameObject)Instantiate(pattern36Prefab);
                newPattern.transform.position = new Vector3(0f, 9.2f, 0f);
                hasPosition = true;
                break;

            case 6:
                newPattern = (GameObject)Instantiate(pattern37Prefab);
                newPattern.transform.position = new Vector3(0f, 9.4f, 0f);
                hasPosition = true;
                break;
        }

        if(!hasPosition)
        {
            newPattern.transform.position = new Vector3(0f, 11f, 0f);
        }

        // Tier4 spawns are tracked like the others, so game-over clears them from the list as
        // well.
        PatternsSummoned.Add(newPattern);
    }
    #endregion
}
