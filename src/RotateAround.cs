/*
 * Orbits the object around targetPoint at radius, with angle in degrees moving by speed degrees
 * per second, and can turn it to face away from the centre.
 */
using UnityEngine;

public class RotateAround : MonoBehaviour
{
    public Transform targetPoint;
    public bool isCounterClockwise;
    public float angle;
    public float speed;
    public float radius;
    public bool withRotation;

    // Update is called once per frame
    void Update()
    {
        float a = angle*Mathf.Deg2Rad;
        float newPositionX = targetPoint.localPosition.x + radius*Mathf.Cos(a);
        float newPositionY = targetPoint.localPosition.y + radius*Mathf.Sin(a);

        // The position uses the angle from before this frame's step; for example, angle 90, radius
        // 2 and centre (0,0) give (0,2).
        transform.localPosition = new Vector2(newPositionX, newPositionY);
        if (isCounterClockwise){
            angle += speed*Time.deltaTime;
        }
        else{
            angle -= speed*Time.deltaTime;
        }

        if(withRotation){
            // This yields the orbit angle itself, 90 degrees in that example.
            float rotZ = Mathf.Atan2(transform.localPosition.y - targetPoint.localPosition.y, transform.localPosition.x - targetPoint.localPosition.x)*Mathf.Rad2Deg;
            transform.localRotation = Quaternion.Euler(new Vector3(0,0,rotZ));
        }
    }
}
