/*
 * Each frame sets the depth-of-field focus distance to the distance of whatever the forward ray
 * hits on any layer except 8; when nothing is hit, the last focus stays.
 */
using UnityEngine.Rendering.PostProcessing;
using UnityEngine;

public class DynamicDOF : MonoBehaviour
{
    public PostProcessVolume postProcessing;

    RaycastHit hit;
    int layerMask = ~(1 << 8);

    DepthOfField depthOfField;

    void Start()
    {
        postProcessing.profile.TryGetSettings(out depthOfField);
    }

    // Update is called once per frame
    void Update()
    {
        if (Physics.Raycast(transform.position, transform.forward, out hit, Mathf.Infinity, layerMask))
        {
            depthOfField.focusDistance.value = hit.distance;
        }
    }
}
