using UnityEngine;

public class pendulum : MonoBehaviour
{
    public float minAngle = 30f;
    public float maxAngle = -160f;

    public float yAngle, zAngle;

    public float WaitTime = 3f; float RotationTime = 1f;


    void Update()
    {

        // RotationTime is used directly as the interpolation factor and Lerp clamps it to 1,
        // so with WaitTime 3 the swing completes in one second and then holds for two. Lerp
        // swings through every angle between the limits, even when they span over 180 degrees.
        float angle = Mathf.Lerp(minAngle, maxAngle, RotationTime);
        transform.eulerAngles = new Vector3(angle, yAngle, zAngle);
        RotationTime += Time.deltaTime;

        // Swapping the end angles and resetting the clock reverses the swing, producing a
        // back-and-forth motion.
        if (RotationTime > WaitTime)
        {
            float temp = maxAngle;
            maxAngle = minAngle;
            minAngle = temp;
            RotationTime = 0;
        }
    }
}
