/*
 * Pulses the scale forever: Expand and Deflate each chain the other on completion, starting at
 * full or a tenth of full size depending on isExpanded.
 */
using UnityEngine;
using DG.Tweening;

public class ExpandingSquare : MonoBehaviour
{
    public bool isExpanded;
    float speed;
    // Start is called before the first frame update
    void Start()
    {
        speed = 0.5f;
        if(isExpanded){
            transform.localScale = new Vector3(1f,1f,1f);
            Deflate();
        }
        else{
            transform.localScale = new Vector3(0.1f,0.1f,0.1f);
            Expand();
        }
    }

    void Expand(){
        transform.DOScale(new Vector3(1f,1f,1f), speed).SetEase(Ease.InOutBack).OnComplete(Deflate).SetDelay(0.7f);
    }

    void Deflate(){
        // The target is read from the current scale, which is always (1,1,1) when this runs, so it
        // shrinks to (0.1,0.1,1).
        transform.DOScale(new Vector3(transform.localScale.x*0.1f, transform.localScale.y*0.1f, 1f), speed).SetEase(Ease.InOutBack).OnComplete(Expand).SetDelay(0.65f);
    }
}
