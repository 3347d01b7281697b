/*
 * Moves the object along +z at 100 units per second each physics step.
 */
using UnityEngine;

public class CinematicCam : MonoBehaviour
{
    private Vector3 position;

    void FixedUpdate()
    {
        position = transform.position;
        position.z += 100 * Time.deltaTime;
        transform.position = position;
    }
}
