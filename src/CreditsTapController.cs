/*
 * Runs the credits screen: it saves the tap caption's scale, starts an endless grow-and-shrink
 * pulse on it, and hides the black cover after 1.5 seconds. The first tap fades to black, loads
 * the Main scene and plays a sound; any later tap is ignored.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class CreditsTapController : MonoBehaviour 
{
	public GameObject TapToContinue;

	public GameObject blackSprite;

	private Vector3 initialTapToContinue;

	private bool isAlreadyClicked;
	
	void Start () 
	{
		isAlreadyClicked = false;
		initialTapToContinue = TapToContinue.transform.localScale;
		TweenUpTapToContinueCaption();

		StartCoroutine(DelayBlackHide());
	}
	
	IEnumerator DelayBlackHide()
	{
		yield return new WaitForSeconds(1.5f);
		blackSprite.SetActive(false);
	}

	private void TweenUpTapToContinueCaption()
	{
		// The target is 1.2 times the current scale, so 1 becomes 1.2. The callback tweens back to
		// the saved start scale, so every cycle grows from the same size.
		Vector3 target = new Vector3(TapToContinue.transform.localScale.x * 1.2f, 
		                             TapToContinue.transform.localScale.y * 1.2f, 
		                             TapToContinue.transform.localScale.z * 1.2f);
		
		TapToContinue.transform.DOScale(target, 1f).OnComplete(TweenTapToContinueCallback);
	}
	
	private void TweenTapToContinueCallback()
	{
		TapToContinue.transform.DOScale(initialTapToContinue, 1f).OnComplete(TweenUpTapToContinueCaption);
	}

	public void OnTapContinueClick()
	{
		if(isAlreadyClicked)
		{
			return;
		}
		
		Fader.SetupAsSquaredFader(10);
		Fader.Instance
				.SetColor(Color.black)
				.FadeIn(1f)
				.Pause(1f)
				.LoadLevel("Main")
				.FadeOut(1f);
		
		blackSprite.SetActive(true);
		SoundAndMusicController.PlaySFX(SFX.smw_pipe);
		isAlreadyClicked = true;
	}

}
