/*
 * Tints the listed brake materials white while braking and gray on release, which changes every
 * renderer that shares those materials.
 */
using UnityEngine;

public class BrakeMaterial : MonoBehaviour 
{
	public Material [] CarBrakeMaterials;

	public void OnBrakePress()
	{
		foreach(Material g in CarBrakeMaterials)
		{
			g.color = Color.white;
		}
	}

	public void OnBrakeUp()
	{
		foreach(Material g in CarBrakeMaterials)
		{
			g.color = Color.gray;
		}
	}
}
