/*
 * Makes its own object pulse forever: it grows to 1.2 times its scale over one second, then
 * returns to the scale saved at Start over half a second, and repeats.
 */
using UnityEngine;
using DG.Tweening;

public class Poping : MonoBehaviour 
{
	private Vector3 initialTapToContinue;

	void Start () 
	{
		initialTapToContinue = transform.localScale;
		TweenUpTapToContinueCaption();
	}
	
	private void TweenUpTapToContinueCaption()
	{
		Vector3 target = new Vector3(transform.localScale.x * 1.2f, 
		                             transform.localScale.y * 1.2f, 
		                             transform.localScale.z * 1.2f);
		
		transform.DOScale(target, 1f).OnComplete(TweenTapToContinueCallback);
	}
	
	private void TweenTapToContinueCallback()
	{
		transform.DOScale(initialTapToContinue, 0.5f).OnComplete(TweenUpTapToContinueCaption);
	}

}
