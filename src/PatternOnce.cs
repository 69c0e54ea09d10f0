/*
 * Runs once per pattern instance and does two things, keyed on patternNumber. On Start it may
 * spawn one gem as a child at a position picked for that pattern. Each frame it waits for the
 * pattern's world y to fall to a per-pattern threshold, then asks PatternController for the next
 * pattern exactly once. The Checked flag is what keeps that summon from repeating while the
 * pattern keeps falling.
 */
using UnityEngine;

public class PatternOnce : MonoBehaviour
{

	/// <summary>
	/// Latches true the first time the threshold is crossed, so SummonPattern is called at most
	/// once per instance.
	/// </summary>
	public bool Checked;
	/// <summary>
	/// Selects both the summon threshold in Update and the gem layout in HandleGem; numbers without
	/// a case fall through to the defaults.
	/// </summary>
	public int patternNumber;

	
	// Use this for initialization
	void Start ()
	{
		Checked = false;

		HandleGem ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Once the game is over, the threshold is no longer checked, so no new pattern is
		// summoned.
		if (GameCore.Game.IsGameOver)
			return;

		

		// Set only by the default branch and used to suppress the summon for any pattern number
		// that has no threshold case.
		bool isFirstPattern = false;
		// A world-space y value that the pattern's position must reach or pass. The -2 default
		// applies only to unlisted numbers, and for those the summon is skipped anyway.
		float changeValue = -2f;
		// Thresholds differ per pattern, and several are negative. For example, pattern 16 must
		// sink to y -6.67, while pattern 26 triggers as soon as it is at or below y 4.
		switch(patternNumber)
		{
		case 1:
			changeValue = 3.2f;
			break;
		case 2:
			changeValue = 2.8f;
			break;
		case 3:
			changeValue = -3.5f;
			break;
		case 4:
			changeValue = 1.6f;
			break;
		case 5:
			changeValue = 2.3f;
			break;
		case 6:
			changeValue = 3.2f;
			break;
		case 7:
			changeValue = 3.5f;
			break;
		case 8:
			changeValue = 3.5f;
			break;
		case 9:
			changeValue = -2.3f;
			break;
		case 10:
			changeValue = 2.2f;
			break;
		case 11:
			changeValue = 2.1f;
			break;
		case 12:
			changeValue = 2.5f;
			break;
		case 15:
			changeValue = 2.6f;
			break;
		case 16:
			changeValue = -6.67f;
			break;
		case 17:
			changeValue = 2.8f;
			break;
		case 18:
			changeValue = -5.5f;
			break;
		case 19:
			changeValue = -1.7f;
			break;
		case 20:
			changeValue = -6f;
			break;
		case 21:
			changeValue = -5f;
			break;
		case 22:
			changeValue = 0.5f;
			break;
		case 23:
			changeValue = -0.6f;
			break;
		case 24:
			changeValue = 3.1f;
			break;
		case 25:
			changeValue = -1.5f;
			break;
		case 26:
			changeValue = 4f;
			break;
		case 29:
			changeValue = 1.3f;
			break;
		case 30:
			changeValue = 1.5f;
			break;
		case 31:
			changeValue = 1.5f;
			break;
		case 32:
			changeValue = 1.5f;
			break;
		case 33:
			changeValue = 0.25f;
			break;
		case 34:
			changeValue = -0.36f;
			break;
		case 35:
			changeValue = -0.36f;
			break;
		case 36:
			changeValue = -0.36f;
			break;
		case 37:
			changeValue = -5.5f;
			break;
		default:
			// Numbers such as 13, 14, 27 and 28 land here. They still set Checked at y <= -2 but
			// never summon, so the next pattern comes from elsewhere. Pattern_13, for instance,
			// summons from its own coroutine.
			isFirstPattern = true;
			break;
		}

		// Compares world position rather than local position, so the threshold applies regardless
		// of how the pattern is parented.
		if (transform.position.y <= changeValue && !Checked)
		{
			Checked = true;
			if (!isFirstPattern)
				PatternController.SummonPattern ();
		}

	}


	void HandleGem ()
	{
		// The integer overload of Random.Range excludes its upper bound, so this yields 0, 1 or 2.
		// The early return on 0 means a gem is considered two times out of three.
		int randomCounter = UnityEngine.Random.Range (0, 3);
		if (randomCounter <= 0)
			return;


		// Patterns listed in NoGems never get a gem, whatever the roll, and this check runs before
		// anything is instantiated.
		if (NoGems ())
			return;

		// Every path past this point keeps the gem. Numbers without a case, or with an empty case,
		// leave it where the prefab was created.
		GameObject Gem = (GameObject)Instantiate (GameCore.GemPrefab);
		// Assigning transform.parent keeps the gem's world position. The localPosition writes
		// below then place it relative to the pattern.
		Gem.transform.parent = gameObject.transform;
		int counter = 0;

		// Each case picks one of a fixed set of local positions with equal chance. Random.Range(1,
		// n) returns 1 through n-1, so Range(1, 3) chooses between two spots and Range(1, 6)
		// between five.
		switch(patternNumber)
		{
		case 1:
			break;
		case 2:
			counter = UnityEngine.Random.Range (1, 3);
			if (counter == 1)
			{
				Gem.transform.localPosition = new Vector2 (2f, 0.87356f);
			} else if (counter == 2)
			{
				Gem.transform.localPosition = new Vector2 (-1.6078f, 0.87356f);
			}
			break;
		case 3:
			counter = UnityEngine.Random.Range (1, 3);
			if (counter == 1)
			{
				Gem.transform.localPosition = new Vector2 (-1.6028f, 0.16872f);
			} else if (counter == 2)
			{
				Gem.transform.localPosition = new Vector2 (1.855873f, 3.205603f);
			}
			break;
		case 4:
			Gem.transform.localPosition = new Vector2 (-2.197868f, -0.2798548f);
			break;
		case 5:
			counter = UnityEngine.Random.Range (1, 3);
			if (counter == 1)
			{
				Gem.transform.localPosition = new Vector2 (-2.1464f, -1.5752f);
			} else if (counter == 2)
			{
				Gem.transform.localPosition = new Vector2 (2.1323f, -1.5752f);
			}
			break;
		case 6:
			break;
		case 7:
			counter = UnityEngine.Random.Range (1, 6);
			if (counter == 1)
			{
				Gem.transform.localPosition = new Vector2 (0f, -2.08f);
			} else if (counter == 2)
			{
				Gem.transform.localPosition = new Vector2 (-2.1458f, -0.72983f);
			} else if (counter == 3)
			{
				Gem.transform.localPosition = new Vector2 (2.2181f, -0.72983f);
			} else if (counter == 4)
			{
				Gem.transform.localPosition = new Vector2 (-2.1458f, -3.4061f);
			} else if (counter == 5)
			{
				Gem.transform.localPosition = new Vector2 (2.2181f, -3.4061f);
			}
			break;
		case 8:
			// All five branches use the same position, so pattern 8's gem lands in one place
			// whatever the roll.
			counter = UnityEngine.Random.Range (1, 6);
			if (counter == 1)
			{
				Gem.transform.localPosition = new Vector2 (0.054479f, 0.59338f);
			} else if (counter == 2)
			{
				Gem.transform.localPosition = new Vector2 (0.054479f, 0.59338f);
			} else if (counter == 3)
			{
				Gem.transform.localPosition = new Vector2 (0.054479f, 0.59338f);
			} else if (counter == 4)
			{
				Gem.transform.localPosition = new Vector2 (0.054479f, 0.59338f);
			} else if (counter == 5)
			{
				Gem.transform.localPosition = new Vector2 (0.054479f, 0.59338f);
			}
			break;
		case 9:
			Gem.transform.localPosition = new Vector2 (0f, 2.5387f);
			break;
		// Patterns 10 and 11 share the same two candidate spots.
		case 10:
		case 11:
			counter = UnityEngine.Random.Range (1, 3);
			if (counter == 1)
			{
				Gem.transform.localPosition = new Vector2 (-0.084689f, 1.4573f);
			} else if (counter == 2)
			{
				Gem.transform.localPosition = new Vector2 (2.2226f, 0.077661f);
			}
			break;
		case 12:
			break;			
		case 15:
			// Three candidates stacked on the centre line at x 0; the roll of 1, 2 or 3 picks
			// which height.
			counter = UnityEngine.Random.Range (1, 4);
			if (counter == 1)
			{
				Gem.transform.localPosition = new Vector2 (0f, 0.021838f);
			} else if (counter == 2)
			{
				Gem.transform.localPosition = new Vector2 (0f, 2.0416f);
			} else if (counter == 3)
			{
				Gem.transform.localPosition = new Vector2 (0f, -1.7334f);
			}
			break;
		case 16:
			counter = UnityEngine.Random.Range (1, 6);
			if (counter == 1)
			{
				Gem.transform.localPosition = new Vector2(-0.3871498f, 2.536435f);
			} else if (counter == 2)
			{
				Gem.transform.localPosition = new Vector2(2.239938f, 4.112688f);
			} else if (counter == 3)
			{
				Gem.transform.localPosition = new Vector2(-2.765356f, -0.6713772f);
			} else if (counter == 4)
			{
				Gem.transform.localPosition = new Vector2(2.295245f, 6.656815f);
			} else if (counter == 5)
			{
				Gem.transform.localPosition = new Vector2(-2.737702f, 7.265193f);
			}
			break;
		case 17:
			break;
		case 18:
			// Range(1, 5) gives 1–4, matching the four heights listed for pattern 18.
			counter = UnityEngine.Random.Range (1, 5);
			if (counter == 1)
			{
				Gem.transform.localPosition = new Vector2 (0f, 0.0283f);
			} else if (counter == 2)
			{
				Gem.transform.localPosition = new Vector2 (0f, 3.2667f);
			} else if (counter == 3)
			{
				Gem.transform.localPosition = new Vector2 (0f, 6.2083f);
			} else if (counter == 4)
			{
				Gem.transform.localPosition = new Vector2 (0f, 9.3118f);
			}
			break;
		case 19:
			Gem.transform.localPosition = new Vector2 (-0.54547f, 2.9729f);
			break;
		case 20:
			counter = UnityEngine.Random.Range (1, 4);
			if (counter == 1)
			{
				Gem.transform.localPosition = new Vector2 (-2.313879f, 7.337094f);
			} else if (counter == 2)
			{
				Gem.transform.localPosition = new Vector2 (-2.3139f, 2.4928f);
			} else if (counter == 3)
			{
				Gem.transform.localPosition = new Vector2 (2.3277f, 4.7422f);
			}
			break;
		case 21:
			Gem.transform.localPosition = new Vector2 (0.027429f, 5.4753f);
			break;
		case 22:
			counter = UnityEngine.Random.Range (1, 4);
			if (counter == 1)
			{
				Gem.transform.localPosition = new Vector2 (0f, 0.88082f);
			} else if (counter == 2)
			{
				Gem.transform.localPosition = new Vector2 (0f, -3.248f);
			} else if (counter == 3)
			{
				Gem.transform.localPosition = new Vector2 (0f, 3.4132f);
			}
			break;
		case 23:
			counter = UnityEngine.Random.Range (1, 4);
			if (counter == 1)
			{
				Gem.transform.localPosition = new Vector2 (0.055081f, 2.2468f);
			} else if (counter == 2)
			{
				Gem.transform.localPosition = new Vector2 (-1.6515f, 3.4304f);
			} else if (counter == 3)
			{
				Gem.transform.localPosition = new Vector2 (2.0094f, 3.4304f);
			}
			break;
		case 24:
			counter = UnityEngine.Random.Range (1, 3);
			if (counter == 1)
			{
				Gem.transform.localPosition = new Vector2 (2.615f, 0.02933f);
			} else if (counter == 2)
			{
				Gem.transform.localPosition = new Vector2 (-2.6424f, 0.02933f);
			}
			break;
		case 25:
			counter = UnityEngine.Random.Range (1, 3);
			if (counter == 1)
			{
				Gem.transform.localPosition = new Vector2 (-1.8402f, 3.0104f);
			} else if (counter == 2)
			{
				Gem.transform.localPosition = new Vector2 (1.9104f, 3.0104f);
			}
			break;
		case 29:
			counter = UnityEngine.Random.Range (1, 3);
			if (counter == 1)
			{
				Gem.transform.localPosition = new Vector2 (-1.5111f, 0.030498f);
			} else if (counter == 2)
			{
				Gem.transform.localPosition = new Vector2 (1.1752f, 0.030498f);
			}
			break;
		case 30:
			counter = UnityEngine.Random.Range (1, 5);
			if (counter == 1)
			{
				Gem.transform.localPosition = new Vector2 (-1.5111f, -0.068322f);
			} else if (counter == 2)
			{
				Gem.transform.localPosition = new Vector2 (1.1752f, -0.068322f);
			} else if (counter == 3)
			{
				Gem.transform.localPosition = new Vector2 (-1.5111f, -5.6114f);
			} else if (counter == 4)
			{
				Gem.transform.localPosition = new Vector2 (1.1752f, -5.6114f);
			}
			break;
		// Patterns 31 and 32 put the gem exactly at the pattern's origin.
		case 31:
		case 32:
			Gem.transform.localPosition = new Vector2 (0f, 0f);
			break;
		case 33:
			Gem.transform.localPosition = new Vector2 (0f, 1.2704f);
			break;
		case 36:
			counter = UnityEngine.Random.Range (1, 3);
			if (counter == 1)
			{
				Gem.transform.localPosition = new Vector2 (-2.7412f, -0.031518f);
			} else if (counter == 2)
			{
				Gem.transform.localPosition = new Vector2 (2.7066f, -0.031518f);
			}
			break;
		case 37:
			counter = UnityEngine.Random.Range (1, 5);
			if (counter == 1)
			{
				Gem.transform.localPosition = new Vector2 (-2.6576f, 0.059596f);
			} else if (counter == 2)
			{
				Gem.transform.localPosition = new Vector2 (-2.6576f, 6.8979f);
			} else if (counter == 3)
			{
				Gem.transform.localPosition = new Vector2 (2.7223f, 0.059596f);
			} else if (counter == 4)
			{
				Gem.transform.localPosition = new Vector2 (2.7223f, 6.8979f);
			}
			break;
		
		
		// Unlisted numbers keep the gem at its spawn position under the pattern.
		default:
			break;
		}




	}

	bool NoGems ()
	{
		// A linear scan over a small fixed list; a number appearing here disables gems even if it
		// also has a placement case in HandleGem.
		int[] noGemPatterns = {1, 6, 12, 13, 14, 17, 26, 27, 28, 34, 35};

		foreach (int number in noGemPatterns)
		{
			if (number == patternNumber)	
				return true;
		}

		return false;
	}

}
