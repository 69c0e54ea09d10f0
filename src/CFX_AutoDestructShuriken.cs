/*
 * Hides or destroys a particle effect once it has finished: each time the object is enabled, a
 * coroutine checks it every half second and stops after acting once.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	public bool OnlyDeactivate;
	
    private void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }
    
    IEnumerator CheckIfAlive()
    {
        while(true) {
            yield return new WaitForSeconds(0.5f);
            // IsAlive(true) also counts child particle systems, so nested effects must all finish
            // first.
            if(!GetComponent<ParticleSystem>().IsAlive(true))
            {
                if(OnlyDeactivate)
                {
                    gameObject.SetActive(false);
                }
                else
                {
                    GameObject.Destroy(gameObject);
                }
                break;
            }
        }
    }
}
