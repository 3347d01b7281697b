using Util.ExtensionMethods;
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    [Range(0f, 500f)]
    public float speed = 5;
    public float turnSpeed = 20;

    private Rigidbody rb;

    Vector2 axisInput;
    Vector2 forward2D;
    Vector3 velocity;

    float angle;

    // Start is called before the first frame update
    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // While any NPC conversation is open, velocity is left untouched.
        if (NPC.isTalking == false)
        {
            //keep y velocity
            velocity.y = rb.velocity.y;

            //2D forward vector of player
            forward2D.x = gameObject.transform.forward.x;
            forward2D.y = gameObject.transform.forward.z;

            if (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0)
            {
                //compute input as a vector
                axisInput = Camera.main.transform.right.RemoveY() * Input.GetAxis("Horizontal") + Camera.main.transform.forward.RemoveY() * Input.GetAxis("Vertical");

                //compute angle needed to turn to rotate to match input
                angle = Vector2.SignedAngle(axisInput, forward2D);

                //rotate and update velocity
                gameObject.transform.Rotate(Vector3.up * Time.deltaTime * turnSpeed * angle, Space.World);
                // Velocity follows facing rather than the input direction. Speed is multiplied by
                // the step, so 500 with a 0.02 step moves 10 units per second.
                rb.velocity = gameObject.transform.forward.normalized * speed * Time.deltaTime;
            }
            else
            {
                //no input -> no movement
                rb.velocity = Vector3.zero;
            }

            //restore y velocity
            velocity.x = rb.velocity.x;
            velocity.z = rb.velocity.z;
            rb.velocity = velocity;
        }
    }
}
