/*
 * Shows the best score on the title and refreshes it when the game ends. When game over is
 * cleared, it starts the title's alpha tween. The handler is added in Start and removed in
 * OnDisable.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;

public class TitleController : MonoBehaviour 
{
	public GameObject TitleSprite;
	public UILabel    bestScoreLabel;

	private Vector3 initialPosition;
	
	void Start () 
	{
		initialPosition = TitleSprite.transform.position;
		
		BestScoreUpdateDisplay();
		
		GameCore.Game.OnGameOverChanged += HandleOnGameOverChanged;
	}

	void OnDisable()
	{
		GameCore.Game.OnGameOverChanged -= HandleOnGameOverChanged;
	}

	void HandleOnGameOverChanged (bool isGameOver)
	{
		if(isGameOver)
		{
			BestScoreUpdateDisplay();
		}
		else
		{
			GetComponent<TweenAlpha>().enabled = true;
		}
	}

	private void BestScoreUpdateDisplay()
	{
		bestScoreLabel.text = string.Format("{0}", GameCore.Game.BestScore);
	}

	public void Hide()
	{
		gameObject.SetActive(false);	
	}

}
