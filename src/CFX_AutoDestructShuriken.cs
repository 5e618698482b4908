/*
 * Checks the attached particle system every timeToDestroy seconds while enabled, and once no
 * particles (including children's) remain alive, deactivates or destroys the object, as
 * OnlyDeactivate selects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    public float timeToDestroy;

    private void OnEnable()
    {
        // Runs again on each enable, so a deactivated object checks again when reactivated.
        StartCoroutine("CheckIfAlive");
    }

    private IEnumerator CheckIfAlive()
    {
        while (true)
        {
            yield return new WaitForSeconds(timeToDestroy);
            if (!GetComponent<ParticleSystem>().IsAlive(true))
            {
                break;
            }
        }
        if (OnlyDeactivate)
        {
            gameObject.SetActive(false);
        }
        else
        {
            Object.Destroy(gameObject);
        }
    }
}
