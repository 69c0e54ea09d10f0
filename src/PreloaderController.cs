/*
 * Steps through the start-up splash sequence by switching branding objects and TweenAlpha overlays
 * on and off, then fades to the Main scene. Start turns on the first branding object and the first
 * overlay. The later steps are public methods that this class never calls, so other objects
 * advance the sequence through them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PreloaderController : MonoBehaviour
{
	public GameObject selrinexbranding;

	public GameObject ranidagamesbranding;

	public TweenAlpha blackAlpha1;

	public TweenAlpha blackAlpha2;

	public TweenAlpha blackAlpha3;

	public TweenAlpha blackAlpha4;

	private void Start()
	{
		selrinexbranding.gameObject.SetActive(value: true);
		blackAlpha1.gameObject.SetActive(value: true);
		// Resets the IsSpecialOfferShown preference to 0 each time this scene starts and saves it
		// at once.
		PlayerPrefs.SetInt("IsSpecialOfferShown", 0);
		PlayerPrefs.Save();
	}

	public void ShowRenrivik()
	{
		StartCoroutine(GotoRenrivikSplashScreen());
	}

	public void ShowMainMenu()
	{
		StartCoroutine(GotoMainMenu());
	}

	public IEnumerator GotoRenrivikSplashScreen()
	{
		// A 0.75 s pause comes before each overlay switch.
		yield return new WaitForSeconds(0.75f);
		ShowBlackAlpha2();
	}

	public IEnumerator GotoMainMenu()
	{
		yield return new WaitForSeconds(0.75f);
		blackAlpha3.gameObject.SetActive(value: false);
		blackAlpha4.gameObject.SetActive(value: true);
	}

	public void ShowBlackAlpha2()
	{
		blackAlpha2.gameObject.SetActive(value: true);
	}

	public void ShowBlackAlpha3()
	{
		// Swaps the visible branding and hands over from the second overlay to the third.
		selrinexbranding.gameObject.SetActive(value: false);
		ranidagamesbranding.gameObject.SetActive(value: true);
		blackAlpha2.gameObject.SetActive(value: false);
		blackAlpha3.gameObject.SetActive(value: true);
	}

	public void ShowFader()
	{
		// Chains a fade to black over 1 s, a 1 s hold, loading Main and a 1 s fade out.
		Fader.SetupAsSquaredFader(12);
		Fader.Instance.SetColor(Color.black).FadeIn(1f).Pause(1f)
			.LoadLevel("Main")
			.FadeOut(1f);
	}
}
