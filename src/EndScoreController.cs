/*
 * Shows the end-of-game score panel. EndIt waits 0.75 seconds, copies the number shown in
 * OtherScoreLabel into the game score, displays it and fades the panel in. One second later it
 * lets the hero movement accept a tap to continue. A score above the best score replaces it and
 * plays the new-record animation, which ends with particles and a sound. The tap caption starts
 * pulsing from OnEnable.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class EndScoreController : MonoBehaviour 
{
	public GameObject ScoreLabelCaption;
	public UILabel    ScoreLabel;
	public UILabel    OtherScoreLabel;

	public GameObject Holder;
	public GameObject TapToContinue;

	public GameObject newRecord;
	public GameObject newRecordParticleEffect;

	private Vector3 initialTapToContinue;

	void Start()
	{
		GameCore.Game.OnGameOverChanged += HandleOnGameOverChanged;

		// OnEnable runs before Start, so the first pulse begins before this value is stored. The
		// value is first read when that pulse ends a second later.
		initialTapToContinue = TapToContinue.transform.localScale;
	}
	
	void HandleOnGameOverChanged (bool isGameOver)
	{
		if(isGameOver)
		{
		}
	}
	
	public void EndIt()
	{
		StartCoroutine(EndWithDelay());
	}

	public IEnumerator EndWithDelay()
	{
		yield return new WaitForSeconds(0.75f);

		ScoreUpdateDisplay();
		
		Holder.SetActive(true);
		Holder.GetComponent<TweenAlpha>().enabled = true;
	}

	private void ScoreUpdateDisplay()
	{
		// If the label text is not a whole number, int.Parse throws, and the score, record and tap
		// steps below do not run.
		GameCore.Game.Score = int.Parse(OtherScoreLabel.text);
		ScoreLabel.text = string.Format("{0}", GameCore.Game.Score);
		
		StartCoroutine(TapToContinueActivatorDelay());
		
		if(GameCore.Game.Score > GameCore.Game.BestScore)
		{
			GameCore.Game.BestScore = GameCore.Game.Score;
			ShowNewRecordIconAnimation();
		}
	}

	private IEnumerator TapToContinueActivatorDelay()
	{
		yield return new WaitForSeconds(1f);
		GameCore.Hero.gameObject.GetComponent<HeroMovement>().isTapToContinueActivated = true;
	}

	void OnEnable()
	{
		TweenUpTapToContinueCaption();
	}

	private void TweenUpTapToContinueCaption()
	{
		Vector3 target = new Vector3(TapToContinue.transform.localScale.x * 1.2f, 
		                             TapToContinue.transform.localScale.y * 1.2f, 
		                             TapToContinue.transform.localScale.z * 1.2f);

		TapToContinue.transform.DOScale(target, 1f).OnComplete(TweenTapToContinueCallback);
	}

	private void TweenTapToContinueCallback()
	{
		TapToContinue.transform.DOScale(initialTapToContinue, 1f).OnComplete(TweenUpTapToContinueCaption);
	}

	private void ShowNewRecordIconAnimation()
	{
		newRecord.SetActive(true);
		
		// The icon starts at six times its size and shrinks to 1 over 0.55 seconds. The particles
		// and sound come only when that shrink completes.
		newRecord.transform.localScale = new Vector3(6, 6, 6);
		
		newRecord.transform.DOScale(new Vector3(1, 1, 1), 0.55f).OnComplete(ActivateParticle);

		newRecord.GetComponent<TweenAlpha>().ResetToBeginning();
		newRecord.GetComponent<TweenAlpha>().Play();
	}

	public void ActivateParticle()
	{
		newRecordParticleEffect.SetActive(true);
		// A sorting order of 20 draws the particles above renderers that have a lower order.
		newRecordParticleEffect.GetComponent<Renderer>().sortingOrder = 20;
		
		SoundAndMusicController.PlaySFX(SFX.newrecord);
	}

}
