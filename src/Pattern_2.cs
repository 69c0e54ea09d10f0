using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scrolls the group down at GameSpeed and removes it once it passes y = -8.5.
/// </summary>
public class Pattern_2 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The target is y = -10, below the removal line, so the line is always crossed.
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(transform.localPosition.x, -10f, transform.localPosition.z),
                                                        GameCore.Game.GameSpeed*Time.deltaTime);
        
        // The gap here is 1.5 units rather than the 1 unit used by most groups.
        if(transform.localPosition.y<=-8.5f){
            SelfDestruct();
        }
    }

    void SelfDestruct(){
        // Removed from the shared list before being destroyed, so nothing keeps a dead reference.
        PatternController.PatternsSummoned.Remove(gameObject);
        Destroy(gameObject);
    }
}
