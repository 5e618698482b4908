using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    public float timeToDestroy;

    public CFX_AutoDestructShuriken()
    {
    }

    private void OnEnable()
    {
        // Runs on every enable, so a reused, deactivated effect starts polling again.
        base.StartCoroutine("CheckIfAlive");
    }

    private IEnumerator CheckIfAlive()
    {
        while (true)
        {
            // timeToDestroy is the polling interval, not a total lifetime.
            yield return new WaitForSeconds(timeToDestroy);
            // Passing true also counts child particle systems as alive.
            if (!base.GetComponent<ParticleSystem>().IsAlive(true))
            {
                break;
            }
        }
        if (OnlyDeactivate)
        {
            base.gameObject.SetActive(false);
        }
        else
        {
            Object.Destroy(base.gameObject);
        }
        yield break;
    }
}
