/*
 * Swings the object back and forth along an arc around targetPoint instead of a full orbit. Start
 * can pick a random side and starting end, then sets angle to one bound of that side's range.
 * FixedUpdate places the object from angle, steps the angle, and reverses direction once it passes
 * a bound.
 */
using UnityEngine;

public class RotateHalf : MonoBehaviour
{
    public Transform targetPoint;
    public bool isCounterClockwise;
    public float angle;
    public float speed;
    public float radius;

    public bool isLeft;
    public bool isUp;
    public bool isRandom;

    public bool withRotation;

    public Transform gem;

    // Start is called before the first frame update
    void Start()
    {
        if(isRandom){
            // Random.Range with int bounds excludes the maximum, so this gives 1 or 2 with equal
            // odds.
            int a = Random.Range(1,3);
            if(a==1){
                targetPoint.localPosition = new Vector2(-3.4635f, 0);
                isLeft = true;
                gem.localPosition = new Vector2(-2.7312f,0);
            }
            else{
                targetPoint.localPosition = new Vector2(3.4256f, 0);
                isLeft = false;
                gem.localPosition = new Vector2(2.7312f, 0);
            }

            int b = Random.Range(1,3);
            if(b==1){
                isUp = true;
            }
            else{
                isUp = false;
            }
        }

        // Left sweeps -440 to -275, that is -80 to 85 degrees, on the side facing +x; right sweeps
        // -265 to -95, that is 95 to 265 degrees, facing -x.
        if(isLeft){
            if(isUp){
                angle = -275;
            }
            else{
                angle = -440;
            }
        }
        else{
            if(isUp){
                angle = -265;
            }
            else{
                angle = -95;
            }
        }
    }

    void FixedUpdate()
    {
        float a = angle*Mathf.Deg2Rad;
        float newPositionX = targetPoint.localPosition.x + radius*Mathf.Cos(a);
        float newPositionY = targetPoint.localPosition.y + radius*Mathf.Sin(a);

        transform.localPosition = new Vector2(newPositionX, newPositionY);
        if (isCounterClockwise){
            // Time.deltaTime reads the fixed step here; for example, speed 90 at 0.02 s moves 1.8
            // degrees per step.
            angle += speed*Time.deltaTime;
        }
        else{
            angle -= speed*Time.deltaTime;
        }

        // The angle can overshoot a bound by one step before the flip turns it back.
        if(isLeft){
            if(angle<-440){
                isCounterClockwise = true;
            }
            else if (angle>-275){
                isCounterClockwise = false;
            }
        }
        else{
            if(angle < -265){
                isCounterClockwise = true;
            }
            else if (angle > -95){
                isCounterClockwise = false;
            }
        }

        if(withRotation){
            float rotZ = Mathf.Atan2(transform.localPosition.y - targetPoint.localPosition.y, transform.localPosition.x - targetPoint.localPosition.x)*Mathf.Rad2Deg;
            transform.localRotation = Quaternion.Euler(new Vector3(0,0,rotZ));
        }
    }
}
