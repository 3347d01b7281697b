/*
 * Entering the trigger queues this text to fade in; leaving queues a fade out, and a disposable
 * point then destroys itself.
 */
using UnityEngine;

public class NarrationPoint : MonoBehaviour
{
    public string text;
    public bool disposable;

    private void OnTriggerEnter(Collider other)
    {
        NarrationController.narrationState.text = text;
        NarrationController.narrationState.hasChanged = true;
    }

    private void OnTriggerExit(Collider other)
    {
        NarrationController.narrationState.hasChanged = true;
        if (disposable == true)
        {
            Destroy(gameObject);
        }
    }
}
