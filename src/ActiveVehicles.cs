/*
 * Shows the vehicle saved under the "CurrentV" preference together with one random background from
 * Levels, and can later swap that background for another random one. Awake passes the saved number
 * to ShowingVehicle, then activates a random Levels entry and records its index in
 * CurrentBackground. Fading needs that index to hide the shown background before it picks the
 * next. Vehicles are switched as whole arrays, so every object in one V array turns on or off
 * together.
 */
using UnityEngine;


public class ActiveVehicles : MonoBehaviour 
{
	public GameObject [] Levels;
	/// <summary>
	/// Twelve groups of objects, one per vehicle number from 1 to 12; ShowingVehicle maps the
	/// number n to the array Vn.
	/// </summary>
	public GameObject [] V1;
	public GameObject [] V2;
	public GameObject [] V3;
	public GameObject [] V4;
	public GameObject [] V5;
	public GameObject [] V6;
	public GameObject [] V7;
	public GameObject [] V8;
	public GameObject [] V9;
	public GameObject [] V10;
	public GameObject [] V11;
	public GameObject [] V12;
	/// <summary>
	/// Index into Levels of the background that is currently active; only Awake and Fading set it.
	/// </summary>
	int CurrentBackground;

	private void Awake()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, and 0 matches no branch of
		// ShowingVehicle, so on a first run every vehicle keeps the active state it has in the
		// scene.
		ShowingVehicle (PlayerPrefs.GetInt ("CurrentV"));
		// Random.Range with ints excludes the upper bound, so CurrentBackground is a valid index; an
		// empty Levels array throws here.
		CurrentBackground = Random.Range (0, Levels.Length);
		Levels [CurrentBackground].SetActive (true);
	}

	/// <summary>
	/// Activates every object of vehicle n and deactivates only its neighbours n-1 and n+1. For
	/// example, 5 turns V5 on and V4 and V6 off, while all other arrays keep their current state.
	/// Numbers outside 1 to 12 change nothing.
	/// </summary>
	public void ShowingVehicle(int vehiclenumber)
	{
		#region Vehicle_1
		// Vehicle 1 has no lower neighbour, so only V2 is turned off.
		if (vehiclenumber == 1) {
			foreach (GameObject g in V1) {
				g.SetActive (true);
			}

			foreach (GameObject g in V2) {
				g.SetActive (false);

			}
		}
		#endregion

		#region Vehicle_2
		else if (vehiclenumber == 2) {
			foreach (GameObject g in V2) {
				g.SetActive (true);
			}
			
			foreach (GameObject g in V1) {
				g.SetActive (false);
			
			}
			foreach (GameObject g in V3) {
				g.SetActive (false);
			
			}
		}
		#endregion

		#region Vehicle_3
		else if (vehiclenumber == 3) {
			foreach (GameObject g in V3) {
				g.SetActive (true);
			}

			foreach (GameObject g in V4) {
				g.SetActive (false);

			}
			foreach (GameObject g in V2) {
				g.SetActive (false);
				
			}
		}
		#endregion

		#region Vehicle_4
		else if (vehiclenumber == 4) {
			foreach (GameObject g in V4) {
				g.SetActive (true);
			}

			foreach (GameObject g in V3) {
				g.SetActive (false);

			}
			foreach (GameObject g in V5) {
				g.SetActive (false);
				
			}
		}
		#endregion

		#region Vehicle_5
		else if (vehiclenumber == 5) {
			foreach (GameObject g in V5) {
				g.SetActive (true);
			}

			foreach (GameObject g in V4) {
				g.SetActive (false);

			}
			foreach (GameObject g in V6) {
				g.SetActive (false);
				
			}
		}
		#endregion

		#region Vehicle_6
		else if (vehiclenumber == 6) {
			foreach (GameObject g in V6) {
				g.SetActive (true);
			}

			foreach (GameObject g in V5) {
				g.SetActive (false);

			}
			foreach (GameObject g in V7) {
				g.SetActive (false);
				
			}
		}
		#endregion

		#region Vehicle_7
		else if (vehiclenumber == 7) {
			foreach (GameObject g in V7) {
				g.SetActive (true);
			}

			foreach (GameObject g in V8) {
				g.SetActive (false);

			}
			foreach (GameObject g in V6) {
				g.SetActive (false);
				
			}
		}
		#endregion

		#region Vehicle_8
		else if (vehiclenumber == 8) {
			foreach (GameObject g in V8) {
				g.SetActive (true);
			}

			foreach (GameObject g in V7) {
				g.SetActive (false);

			}
			foreach (GameObject g in V9) {
				g.SetActive (false);
				
			}
		}
		#endregion

		#region Vehicle_9
		else if (vehiclenumber == 9) {
			foreach (GameObject g in V9) {
				g.SetActive (true);
			}

			foreach (GameObject g in V8) {
				g.SetActive (false);

			}
			foreach (GameObject g in V10) {
				g.SetActive (false);
				
			}
		}
		#endregion

		#region Vehicle_10
		else if (vehiclenumber == 10) {
			foreach (GameObject g in V10) {
				g.SetActive (true);
			}

			foreach (GameObject g in V9) {
				g.SetActive (false);

			}
			foreach (GameObject g in V11) {
				g.SetActive (false);
				
			}
		}
		#endregion

		#region Vehicle_11
		else if (vehiclenumber == 11) {
			foreach (GameObject g in V11) {
				g.SetActive (true);
			}

			foreach (GameObject g in V10) {
				g.SetActive (false);

			}
			foreach (GameObject g in V12) {
				g.SetActive (false);
				
			}
		}
		#endregion

		#region Vehicle_12
		else if (vehiclenumber == 12) {

			// The last vehicle has no upper neighbour, so only V11 is turned off.
			foreach (GameObject g in V12) {
				g.SetActive (true);
			}

			foreach (GameObject g in V11) {
				g.SetActive (false);

			}
		}
		#endregion
	}

	public void Fading()
	{
		// If the random pick equals the current index, the same background is hidden and then
		// shown again straight away.
		Levels [CurrentBackground].SetActive (false);
		// CurrentBackground is reassigned inside the index so the next call hides the background that
		// was just shown.
		Levels [CurrentBackground = Random.Range (0, Levels.Length)].SetActive (true);
	}
}
