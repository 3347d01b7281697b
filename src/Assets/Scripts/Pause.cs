/*
 * Toggles the shared GC.isPaused flag on button click; GC then applies the matching time scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pause : MonoBehaviour
{
    private Button pause;

    void Start()
    {
        pause = gameObject.GetComponent<Button>();
        pause.onClick.AddListener(OnClick);
    }

    void OnClick()
    {
        GC.isPaused = !GC.isPaused;
    }
}
