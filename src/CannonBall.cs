/*
 * Spawns a copy of Ball at point every rate seconds and sends it along this object's forward axis
 * at speed.
 */
using UnityEngine;

public class CannonBall : MonoBehaviour 
{
	public GameObject Ball;
	public Transform point;
	public float speed =10.0f;
	float NextFireTime = 1.0f;
	float rate = 2.0f;

	void Start ()
	{
		
	}

	void Update ()
	{
		if(Time.time > NextFireTime)
		{
			NextFireTime = Time.time + rate;

			Debug.Log ("Fire");
			
			GameObject temp = Instantiate (Ball, point.transform.position, Ball.transform.rotation);
			
			Rigidbody rigidbody = temp.GetComponent<Rigidbody>();
			// TransformDirection turns the local (0, 0, speed) into world space, so speed 10 moves
			// the ball 10 units per second forward; Ball needs a Rigidbody.
			rigidbody.velocity = transform.TransformDirection(new Vector3(0, 0, speed));			
		}


	}
}
