using UnityEngine;

public class CloudMovement : MonoBehaviour
{
    private Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // GC updates windDirection once per frame, so several physics steps may share one value.
        rb.AddForce(GC.windDirection);
    }
}
