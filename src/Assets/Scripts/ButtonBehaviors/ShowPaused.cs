using UnityEngine;

public class ShowPaused : MonoBehaviour
{
    private CanvasRenderer cr;

    private float alpha;

    // Start is called before the first frame update
    void Start()
    {
        cr = gameObject.GetComponent<CanvasRenderer>();
        // The starting alpha is the visible level. It is restored while paused and set to zero
        // otherwise.
        alpha = cr.GetAlpha();
    }

    // Update is called once per frame
    void Update()
    {
        if (GC.isPaused == true)
        {
            cr.SetAlpha(alpha);
        }
        else
        {
            cr.SetAlpha(0);
        }
    }
}
