using UnityEngine;

/// <summary>
/// Spins 1.35° per frame with no deltaTime, so the spin rate follows the frame rate. At 60 fps that
/// is 81° per second.
/// </summary>
public class RotateCross : MonoBehaviour
{
    public bool isClockwise;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(isClockwise){
            ClockwiseRotate();
        }else{
            CounterClockwiseRotate();
        }
    }

    void ClockwiseRotate(){
        // The world Z angle is written back as the local rotation, which matches only while the
        // parent has no Z rotation.
        transform.localRotation = Quaternion.Euler(0,0,transform.rotation.eulerAngles.z-1.35f);
    }

    void CounterClockwiseRotate(){
        transform.localRotation = Quaternion.Euler(0,0,transform.rotation.eulerAngles.z+1.35f);
    }
}
