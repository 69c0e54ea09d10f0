/*
 * Rocks the object between +30 and -30 degrees about z forever, each DOTween rotation chaining the
 * opposite one; isLeft picks the starting side.
 */
using UnityEngine;
using DG.Tweening;

public class RectangleWobble : MonoBehaviour
{
    public bool isLeft;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        if(isLeft){
            transform.localRotation = Quaternion.Euler(0,0,30);
            BobRight();
        }
        else{
            transform.localRotation = Quaternion.Euler(0,0,-30);
            BobLeft();
        }
    }

    void BobLeft(){
        // speed is the tween duration in seconds, and RotateMode.Fast takes the 60-degree path
        // through zero.
        transform.DOLocalRotate(new Vector3(0,0,30), speed, RotateMode.Fast).SetEase(Ease.InBack).OnComplete(BobRight);
    }

    void BobRight(){
        transform.DOLocalRotate(new Vector3(0,0,-30), speed, RotateMode.Fast).SetEase(Ease.InBack).OnComplete(BobLeft);
    }
}
