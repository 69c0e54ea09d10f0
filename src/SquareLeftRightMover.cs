/*
 * Shuttles the object between local x LeftPos and RightPos forever, each linear DOTween leg
 * chaining the other after delay plus 0.12 seconds; moveTo picks the first leg.
 */
using UnityEngine;
using DG.Tweening;

public class SquareLeftRightMover : MonoBehaviour
{
    public DirectionX moveTo;
    public float delay;
    public float speed;

    public float LeftPos;
    public float RightPos;

    public bool isAccident;
    public bool isSmallRectangle;

    public bool isYellowLeftToRight;

    // Start is called before the first frame update
    void Start()
    {
        // Small rectangles keep their inspector values. Otherwise zero counts as unset and gets a
        // default, speed is used as the tween duration, and any positive speed also forces LeftPos
        // to -1.3068.
        if(!isSmallRectangle){
            if(LeftPos==0)
                LeftPos = -2.1234f;
            
            if(RightPos==0)
                RightPos = 2.3101f;

            if(speed==0){
                if(isYellowLeftToRight)
                    speed = 3f;
                else
                    speed = 1.65f;
            }
            
            if(speed>0)
                LeftPos = -1.3068f;

            // This applies last, so LeftPos has already been overridden by the time speed becomes
            // 0.
            if(isAccident)
                speed = 0;
        }

        if(moveTo == DirectionX.Left){
            MoveLeft();
        }
        else{
            MoveRight();
        }
    }

    void MoveLeft(){
        transform.DOLocalMoveX(LeftPos, speed).SetEase(Ease.Linear).OnComplete(MoveRight).SetDelay(delay+0.12f);
    }

    void MoveRight(){
        transform.DOLocalMoveX(RightPos, speed).SetEase(Ease.Linear).OnComplete(MoveLeft).SetDelay(delay+0.12f);
    }
}

public enum DirectionX
{
    Left,
    Right
}
