using UnityEngine;

/// <summary>
/// Has no behavior. The Unity callbacks are empty.
/// </summary>
public class Pattern_27 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
