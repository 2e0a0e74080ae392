/*
 * Destroys its own GameObject the given number of seconds after InvokeDestroy is called; each call
 * schedules another timer.
 */
using UnityEngine;

public class DestroyFallingHurdles : MonoBehaviour
{
	[HideInInspector]
	public float destryafter = 10;

	public void InvokeDestroy(float gettime)
	{
		destryafter = gettime;
		Invoke ("After", destryafter);
	}

	void After()
	{
		Destroy (gameObject);
	}
}
