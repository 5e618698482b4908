/*
 * Each frame, gives the assigned canvas the scene's main camera as its world camera once none is
 * set.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
#pragma warning disable 618
#pragma warning disable 0436
#pragma warning disable 414
public class getcamera : MonoBehaviour
{
    public Canvas canvas;

    void Update()
    {
        try
        {
            // Camera.main is null while no camera is tagged MainCamera, so this check repeats on
            // later frames until one appears.
            if (canvas.worldCamera == null)
            {
                canvas.worldCamera = Camera.main;
            }
            else
            {
                return;
            }
        }
        catch (System.NullReferenceException)
        {

        }
    }
}
#pragma warning restore 0436
#pragma warning restore 618
#pragma warning restore 414
