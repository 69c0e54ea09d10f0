/*
 * Scrolls the object straight down toward local y -18 at GameCore.Game.GameSpeed units per second,
 * keeping x and z.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pattern_16 : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(transform.localPosition.x, -18f, transform.localPosition.z),
                                                        GameCore.Game.GameSpeed*Time.deltaTime);
        
        // The cutoff is one unit above the target, so it triggers before movement stops.
        if(transform.localPosition.y<=-17f){
            SelfDestruct();
        }
    }

    void SelfDestruct(){
        PatternController.PatternsSummoned.Remove(gameObject);
        Destroy(gameObject);
    }
}
