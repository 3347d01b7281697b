/*
 * Drives an orbiting follow camera: Update turns right-mouse drags into yaw and tilt, and
 * FixedUpdate aims from them, eases toward the player minus a fixed height gap, stays above the
 * layer-8 surface below it, and applies scroll-wheel zoom to the main camera's field of view.
 */
using Util.ExtensionMethods;
using UnityEngine;

public class Angle
{
    public float value { get; set; }
    private Vector3 vector;
    private Vector3 verticalVector;

    public float radians
    {
        get
        {
            return value * Mathf.Deg2Rad;
        }
    }

    public Vector3 ToVector()
    {
        // Yaw 0 faces +z and 90 faces +x; y is never set here, so the result is flat.
        vector.z = Mathf.Cos(radians);
        vector.x = Mathf.Sin(radians);
        return vector;
    }

    public Vector3 ToVerticalVector()
    {
        // Only y is set, so adding this to the flat yaw vector raises or lowers the view by
        // sin(tilt).
        verticalVector.y = Mathf.Sin(radians);
        return verticalVector;
    }
}

public class CameraFollow : MonoBehaviour
{
    private Angle angle;

    private Vector3 initialMousePos;
    private Vector3 position;
    private Vector3 referenceVelocity;
    public Transform player;

    public float angularSpeed = 5;
    public float linearSpeed = 5;

    private RaycastHit hit;
    private Vector3 heightOffset = Vector3.zero;
    private int layerMask = 1 << 8;

    public float minFOV;
    public float maxFOV;
    public float zoomSpeed = 10;
    [Range(0, 50)]
    public float tiltSpeed;
    [Tooltip("Scales with FOV, uses default of 40")]
    public float maxTilt = 10f;
    private Angle tilt;
    private float FOVScale;

    private float initialOffset;

    void Start()
    {
        angle = new Angle();
        tilt = new Angle();

        // Captured once, so the camera keeps its starting height gap to the player.
        heightOffset.y = player.position.y - transform.position.y;
        angle.value = 0;
    }

    void Update()
    {
        // 40 is the reference FOV: at 60, FOVScale is 1.5, so tilt moves faster and may reach 1.5
        // times maxTilt.
        FOVScale = Camera.main.fieldOfView / 40;

        if (Input.GetMouseButton(1))
        {
            // Drag per frame is clamped to 1% of screen width, so with angularSpeed 5 yaw moves at
            // most 360 * 5 * 0.01 = 18 degrees a frame.
            angle.value += 360 * angularSpeed * Mathf.Clamp((Input.mousePosition.x - initialMousePos.x) / Screen.width, -0.01f, 0.01f);
            tilt.value -= tiltSpeed * FOVScale * (Input.mousePosition.y - initialMousePos.y) / Screen.height;
            tilt.value = Mathf.Clamp(tilt.value, -maxTilt * FOVScale, maxTilt * FOVScale);
        }

        // Updated every frame, even without the button, so a new drag measures from the previous
        // frame and not from an old press.
        initialMousePos = Input.mousePosition;
    }

    void FixedUpdate()
    {
        //update angle
        transform.rotation = Quaternion.LookRotation(angle.ToVector().normalized + tilt.ToVerticalVector());

        //change camera based on player angle
        position = Vector3.SmoothDamp(transform.position, player.position - heightOffset, ref referenceVelocity, 10 * Time.deltaTime / linearSpeed);

        //clamp to terrain y value
        if (Physics.Raycast(new Vector3(position.x, position.y + 1, position.z), Vector3.down, out hit, Mathf.Infinity, layerMask))
        {
            if (hit.collider.tag != "Floor")
            {
                Debug.Log(hit.collider.gameObject.name);
            }
            position.y = Mathf.Clamp(position.y, hit.point.y + 0.01f, 100);
        }

        //zoom in/out
        Camera.main.fieldOfView = Mathf.Clamp(Camera.main.fieldOfView - zoomSpeed * Input.GetAxis("Mouse ScrollWheel"), minFOV, maxFOV);
        transform.position = position;
    }
}
