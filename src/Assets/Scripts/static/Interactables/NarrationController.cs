/*
 * Fades narration text in and out with a matching vignette. NarrationPoint sets text and
 * hasChanged on the static narrationState; on the next frame with no fade running, the text is
 * swapped in and the fade direction flips, and each fading frame moves alphaFadePercent by
 * fadeSpeed until it leaves 0..1 and is clamped.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Rendering.PostProcessing;

public class NarrationController : MonoBehaviour
{
    public static NarrationState narrationState = new NarrationState();

    public float narrationVignetteIntensity;

    public PostProcessVolume volume;
    private Vignette vignette;
    private float initialVignette;

    public GameObject narrationBox;
    private TextMeshProUGUI text;
    public float maxAlphaPercent = 1f;
    public float fadeSpeed = 0.1f;

    // Start is called before the first frame update
    void Start()
    {
        text = narrationBox.GetComponent<TextMeshProUGUI>();
        // Starts fully transparent, matching alphaFadePercent 0.
        text.color = new Color32(255, 255, 255, 0);

        volume.profile.TryGetSettings(out vignette);
        initialVignette = vignette.intensity.value;
    }

    // Update is called once per frame
    void Update()
    {
        if (narrationState.isFading == true)
        {
            narrationState.alphaFadePercent += fadeSpeed * narrationState.fadeDirection;
            // True only when the value left 0..1; for example 0.95 + 0.1 = 1.05 is clamped to 1
            // and the fade ends.
            if (Mathf.Clamp01(narrationState.alphaFadePercent) > narrationState.alphaFadePercent || narrationState.alphaFadePercent > Mathf.Clamp01(narrationState.alphaFadePercent))
            {
                narrationState.alphaFadePercent = Mathf.Clamp01(narrationState.alphaFadePercent);
                narrationState.isFading = false;
            }
            narrationState.textAlpha = (byte) (narrationState.alphaFadePercent * 255);

            // Moves the vignette from its starting intensity toward narrationVignetteIntensity as
            // alpha approaches maxAlphaPercent.
            vignette.intensity.value = initialVignette + narrationState.alphaFadePercent/maxAlphaPercent * (narrationVignetteIntensity - initialVignette);

            text.color = new Color32(255, 255, 255, narrationState.textAlpha);
        }
        else if (narrationState.hasChanged == true)
        {
            text.SetText(narrationState.text);
            // The first change flips -1 to +1 and fades in; the next flips back and fades out.
            narrationState.fadeDirection *= -1;
            narrationState.isFading = true;
            narrationState.hasChanged = false;
        }
    }
}

public class NarrationState
{
    public float alphaFadePercent = 0;
    public int fadeDirection = -1; // never 0, starts fading out
    public bool isFading = false;
    public bool hasChanged = false;
    public byte textAlpha = 0;
    public string text;
}
