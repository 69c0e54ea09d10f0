/*
 * Animates a hold-down hint made of a finger, its caption and a dashed circle using DOTween. Start
 * records the finger's position and the three scales that the return tweens go back to. Unity
 * calls OnEnable before Start, so the first outward tweens are created before those values are
 * recorded. Start also subscribes to game-over changes, and the handler unsubscribes itself once a
 * round starts.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Loops the hold-down hint while enabled. Each tween's OnComplete starts the opposite tween, so
/// the finger, caption and circle loops never stop on their own; disabling kills them.
/// </summary>
public class TutorialController : MonoBehaviour {

    public GameObject HoldDownFinger;
    public GameObject HoldDownFingerCaption;
    public GameObject DashedCircle;
    public Camera tk2dCamera, nguiCamera;
    Vector3 initialPositionHoldDownFinger, initialScaleHoldDownFinger, initialScaleHoldDownFingerCaption, initialScaleDashedCircle;

    // Use this for initialization
    void Start() {
        initialPositionHoldDownFinger = HoldDownFinger.transform.localPosition;
        initialScaleHoldDownFinger = HoldDownFinger.transform.localScale;
        initialScaleHoldDownFingerCaption = HoldDownFingerCaption.transform.localScale;
        initialScaleDashedCircle = DashedCircle.transform.localScale;
        GameCore.Game.OnGameOverChanged += HandleOnGameOverChanged;
    }

    void HandleOnGameOverChanged(bool isGameOver) {
        if (isGameOver) {
            return;
        }
        GameCore.Game.OnGameOverChanged -= HandleOnGameOverChanged;
    }

    void OnEnable() {
        TweenUpHoldDownFinger();
        TweenUpHoldDownFingerCaption();
        RotateAroundDown();
        TweenUpDashedCircle();
    }

    void OnDisable() {
        HoldDownFinger.transform.DOKill();
        HoldDownFingerCaption.transform.DOKill();
        DashedCircle.transform.DOKill();
    }

    /* ------------------------ START HOLD DOWN FINGER ------------------------ */
    void TweenUpHoldDownFinger() {
        // Targets come from the current transform at call time: 90% of the local y and 80% of the
        // scale, over 1 second. Only the move tween carries the callback; the scale tween has the
        // same length, so the two stay in step.
        HoldDownFinger.transform.DOLocalMove(new Vector3(HoldDownFinger.transform.localPosition.x, HoldDownFinger.transform.localPosition.y * 0.9f, HoldDownFinger.transform.localPosition.z), 1f).OnComplete(TweenHoldDownFingerCallback);
        HoldDownFinger.transform.DOScale(new Vector3(HoldDownFinger.transform.localScale.x * 0.8f, HoldDownFinger.transform.localScale.y * 0.8f, HoldDownFinger.transform.localScale.z * 0.8f), 1f);
    }

    void TweenUpHoldDownFingerCaption() {
        // The caption grows by 1.1 on x and y and by 1.2 on z, then returns to its recorded scale;
        // each leg takes 1 second.
        HoldDownFingerCaption.transform.DOScale(new Vector3(HoldDownFingerCaption.transform.localScale.x * 1.1f, HoldDownFingerCaption.transform.localScale.y * 1.1f, HoldDownFingerCaption.transform.localScale.z * 1.2f), 1f).OnComplete(TweenHoldDownFingerCaptionCallback);
    }

    void TweenHoldDownFingerCallback() {
        HoldDownFinger.transform.DOLocalMove(initialPositionHoldDownFinger, 1f).OnComplete(TweenUpHoldDownFinger);
        HoldDownFinger.transform.DOScale(initialScaleHoldDownFinger, 1f);
    }

    void TweenHoldDownFingerCaptionCallback() {
        HoldDownFingerCaption.transform.DOScale(initialScaleHoldDownFingerCaption, 1f).OnComplete(TweenUpHoldDownFingerCaption);
    }
    /* ------------------------ END HOLD DOWN FINGER ------------------------ */

    /* ------------------------ START DASHED CIRCLE ------------------------ */
    void RotateAroundUp() {
        // Each rotation leg first snaps to its start angle and then turns linearly over 2 seconds
        // to the other end, so the circle sweeps between 0 and 180 degrees.
        DashedCircle.transform.localRotation = Quaternion.Euler(0, 0, 0);
        DashedCircle.transform.DOLocalRotate(new Vector3(0, 0, 180), 2).OnComplete(RotateAroundDown).SetEase(Ease.Linear);
    }

    void RotateAroundDown() {
        DashedCircle.transform.localRotation = Quaternion.Euler(0, 0, 180);
        DashedCircle.transform.DOLocalRotate(new Vector3(0, 0, 0), 2).OnComplete(RotateAroundUp).SetEase(Ease.Linear);
    }

    void TweenUpDashedCircle() {
        // The circle's scale pulse uses half-second legs, twice as fast as the finger and caption.
        DashedCircle.transform.DOScale(new Vector3(DashedCircle.transform.localScale.x * 1.1f, DashedCircle.transform.localScale.y * 1.1f, DashedCircle.transform.localScale.z * 1.2f), 0.5f).OnComplete(TweenHoldDownDashedCircleCallback);
    }

    void TweenHoldDownDashedCircleCallback() {
        DashedCircle.transform.DOScale(initialScaleDashedCircle, 0.5f).OnComplete(TweenUpDashedCircle);
    }

    /* ------------------------ END DASHED CIRCLE ------------------------ */
}
