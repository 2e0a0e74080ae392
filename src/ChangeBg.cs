/*
 * Exposes a method that makes ActiveVehicles show another random background.
 */
using UnityEngine;

public class ChangeBg : MonoBehaviour 
{
	public ActiveVehicles av;

	public void ChangeBgNow()
	{
		av.Fading ();
	}
}
