/*
 * Each frame after all Update calls, moves this object toward the target's position plus offset in
 * x and y only, keeping its own z.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;
    public float smoothSpeed = 0.125f;

    void LateUpdate()
    {
        if (target != null)
        {
            Vector3 desiredPosition = target.position + offset;

            // A fixed fraction per frame: with 0.125, each frame closes an eighth of the remaining
            // gap, so the catch-up speed depends on frame rate.
            Vector3 smoothedPosition = Vector3.Lerp(
                transform.position,
                desiredPosition,
                smoothSpeed
            );

            transform.position = new Vector3(
                smoothedPosition.x,
                smoothedPosition.y,
                transform.position.z
            );
        }
    }
}
