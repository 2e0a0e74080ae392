using UnityEngine;

public class RotateAoundAndLookAt : MonoBehaviour
{
    public Transform target;
    public float rotationspeed = 0.1f; 
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(target.position);
        // The orbit angle is in degrees per second around world up, so 0.1 is a very slow turn.
        transform.RotateAround(target.position, Vector3.up, rotationspeed * Time.deltaTime);
    }
}
