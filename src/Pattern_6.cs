/*
 * Moves two child rectangles apart and together forever with DOTween, while the whole object
 * scrolls down each frame and destroys itself near the bottom. Start turns the rectangles'
 * editor-placed local x values into open and closed targets and snaps them to one state according
 * to isOpen. TweenOpen and TweenClose then chain each other.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Pattern_6 : MonoBehaviour
{
    public GameObject leftRectangle;
    public GameObject rightRectangle;

    public bool isOpen;

    /// <summary>
    /// Targets derive from the start positions: for a left rectangle at x -2, open is -3 and closed
    /// is -1.65, a travel of 1.35 units.
    /// </summary>
    Vector3 leftOpenPos;
    Vector3 rightOpenPos;
    Vector3 leftClosePos;
    Vector3 rightClosePos;

    // Start is called before the first frame update
    void Start()
    {
        SetRectanglesDefaultPosition();
    }

    void SetRectanglesDefaultPosition(){ //set current objecs position as center, then make others dependent
        leftOpenPos = new Vector3(leftRectangle.transform.localPosition.x-1f, 0, 0);
        rightOpenPos = new Vector3(rightRectangle.transform.localPosition.x+1f, 0, 0);

        leftClosePos = new Vector3(leftRectangle.transform.localPosition.x+0.35f, 0, 0);
        rightClosePos = new Vector3(rightRectangle.transform.localPosition.x-0.35f, 0, 0);

        // Snapping also sets y and z to 0, since the target vectors carry only x.
        if(isOpen){
            leftRectangle.transform.localPosition = leftOpenPos;
            rightRectangle.transform.localPosition = rightOpenPos;

            TweenClose();
        }
        else{
            leftRectangle.transform.localPosition = leftClosePos;
            rightRectangle.transform.localPosition = rightClosePos;
            TweenOpen();
        }
    }

    void TweenOpen(){
        // Only the left tween chains the next step, and the right one uses the same timing to stay
        // in step.
        leftRectangle.transform.DOLocalMoveX(leftOpenPos.x, 0.15f).SetEase(Ease.Linear).OnComplete(TweenClose).SetDelay(0.75f);
        rightRectangle.transform.DOLocalMoveX(rightOpenPos.x, 0.15f).SetEase(Ease.Linear).SetDelay(0.75f);
    }

    void TweenClose(){
        // Each half-cycle waits 0.75 s and then moves in 0.15 s, so one open-and-close cycle takes
        // 1.8 s.
        leftRectangle.transform.DOLocalMoveX(leftClosePos.x, 0.15f).SetEase(Ease.Linear).OnComplete(TweenOpen).SetDelay(0.75f);
        rightRectangle.transform.DOLocalMoveX(rightClosePos.x, 0.15f).SetEase(Ease.Linear).SetDelay(0.75f);
    }
    // Update is called once per frame
    void Update()
    {
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(transform.localPosition.x, -8.5f, transform.localPosition.z),
                                                        GameCore.Game.GameSpeed*Time.deltaTime);
        
        // The cutoff at -7.5 is one unit above the -8.5 target, so it fires before movement stops.
        if(transform.localPosition.y<=-7.5f){
            SelfDestruct();
        }
    }

    void SelfDestruct(){
        PatternController.PatternsSummoned.Remove(gameObject);
        Destroy(gameObject);
    }
}
