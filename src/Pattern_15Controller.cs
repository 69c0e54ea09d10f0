/*
 * Cycles four rectangles through three slide-out-and-back steps forever: blue and purple, then red
 * and yellow, then all four, then blue and purple again. Start records each rectangle's starting
 * local position as its home. It also derives a point 3.5 units away for each: blue up, red right,
 * purple down and yellow left. Each step starts one DOTween move per rectangle, and only blue's or
 * red's tween chains the next step through OnComplete. The partner tweens share the same duration
 * and linear ease, so they finish at the same moment.
 */
using UnityEngine;
using DG.Tweening;

public class Pattern_15Controller : MonoBehaviour
{
    public GameObject rectangleBlue;
    public GameObject rectangleRed;
    public GameObject rectanglePurple;
    public GameObject rectangleYellow;

    /// <summary>
    /// Slide-out targets, each 3.5 local units from home along one axis; only x and y are kept.
    /// </summary>
    Vector2 rectangleBlue_outPosition;
    Vector2 rectangleRed_outPosition;
    Vector2 rectanglePurple_outPosition;
    Vector2 rectangleYellow_outPosition;

    Vector2 rectangleBlue_inPosition;
    Vector2 rectangleRed_inPosition;
    Vector2 rectanglePurple_inPosition;
    Vector2 rectangleYellow_inPosition;

    /// <summary>
    /// Duration in seconds of every move, so a full six-step loop lasts 6 × 0.65 = 3.9 seconds.
    /// </summary>
    float speed;
    // Start is called before the first frame update
    void Start()
    {
        speed = 0.65f;
        // Out positions are derived from the current position, so they must be computed before any
        // tween moves the rectangles.
        rectangleBlue_outPosition = new Vector2(rectangleBlue.transform.localPosition.x, rectangleBlue.transform.localPosition.y + 3.5f);
        rectangleRed_outPosition = new Vector2(rectangleRed.transform.localPosition.x + 3.5f, rectangleRed.transform.localPosition.y);
        rectanglePurple_outPosition = new Vector2(rectanglePurple.transform.localPosition.x, rectanglePurple.transform.localPosition.y - 3.5f);
        rectangleYellow_outPosition = new Vector2(rectangleYellow.transform.localPosition.x - 3.5f, rectangleYellow.transform.localPosition.y);

        rectangleBlue_inPosition = rectangleBlue.transform.localPosition;
        rectangleRed_inPosition = rectangleRed.transform.localPosition;
        rectanglePurple_inPosition = rectanglePurple.transform.localPosition;
        rectangleYellow_inPosition = rectangleYellow.transform.localPosition;

        FirstPattern();
    }

    void FirstPattern(){
        rectangleBlue.transform.DOLocalMove(rectangleBlue_outPosition, speed).SetEase(Ease.Linear).OnComplete(FirstPatternRevert);
        rectanglePurple.transform.DOLocalMove(rectanglePurple_outPosition, speed).SetEase(Ease.Linear);
    }

    void FirstPatternRevert(){
        rectangleBlue.transform.DOLocalMove(rectangleBlue_inPosition, speed).SetEase(Ease.Linear).OnComplete(SecondPattern);
        rectanglePurple.transform.DOLocalMove(rectanglePurple_inPosition, speed).SetEase(Ease.Linear);
    }

    void SecondPattern(){
        rectangleRed.transform.DOLocalMove(rectangleRed_outPosition, speed).SetEase(Ease.Linear).OnComplete(SecondPatternRevert);
        rectangleYellow.transform.DOLocalMove(rectangleYellow_outPosition, speed).SetEase(Ease.Linear);
    }

    void SecondPatternRevert(){
        rectangleRed.transform.DOLocalMove(rectangleRed_inPosition, speed).SetEase(Ease.Linear).OnComplete(ThirdPattern);
        rectangleYellow.transform.DOLocalMove(rectangleYellow_inPosition, speed).SetEase(Ease.Linear);
    }

    /// <summary>
    /// All four go out at once, but only blue's tween chains ThirdPatternRevert, so red and yellow
    /// rely on the matching duration to finish together.
    /// </summary>
    void ThirdPattern(){
        rectangleBlue.transform.DOLocalMove(rectangleBlue_outPosition, speed).SetEase(Ease.Linear).OnComplete(ThirdPatternRevert);
        rectanglePurple.transform.DOLocalMove(rectanglePurple_outPosition, speed).SetEase(Ease.Linear);

        rectangleRed.transform.DOLocalMove(rectangleRed_outPosition, speed).SetEase(Ease.Linear);
        rectangleYellow.transform.DOLocalMove(rectangleYellow_outPosition, speed).SetEase(Ease.Linear);
    }

    void ThirdPatternRevert(){
        rectangleBlue.transform.DOLocalMove(rectangleBlue_inPosition, speed).SetEase(Ease.Linear).OnComplete(FirstPattern);
        rectanglePurple.transform.DOLocalMove(rectanglePurple_inPosition, speed).SetEase(Ease.Linear);

        rectangleRed.transform.DOLocalMove(rectangleRed_inPosition, speed).SetEase(Ease.Linear);
        rectangleYellow.transform.DOLocalMove(rectangleYellow_inPosition, speed).SetEase(Ease.Linear);
    }
}
