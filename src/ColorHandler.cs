/*
 * Keeps a colour choice for each of twelve vehicles as an index into VehicleColors, saved under
 * the PlayerPrefs keys "V1Color" to "V12Color". It applies that colour to the vehicle's main
 * material and to ColorText. Start applies all twelve saved colours and tints ColorText for the
 * vehicle saved in "CurrentV". SetColorText reapplies one vehicle's saved colour, and ChangeColor
 * draws a new random index, saves it and applies it immediately. Every read indexes VehicleColors
 * directly, so stored indices must stay within the palette.
 */
using UnityEngine;
using System;
using UnityEngine.UI;


public class ColorHandler : MonoBehaviour 
{
	/// <summary>
	/// Shows the colour of the last vehicle passed to SetColorText or ChangeColor, or of the
	/// "CurrentV" vehicle after Start.
	/// </summary>
	public Text ColorText;
	/// <summary>
	/// One main material per vehicle number; V&lt;n&gt;MainColor is paired with the key
	/// "V&lt;n&gt;Color" everywhere in this class.
	/// </summary>
	public Material V1MainColor;
	public Material V2MainColor;
	public Material V3MainColor;
	public Material V4MainColor;
	public Material V5MainColor;
	public Material V6MainColor;
	public Material V7MainColor;
	public Material V8MainColor;
	public Material V9MainColor;
	public Material V10MainColor;
	public Material V11MainColor;
	public Material V12MainColor;
	/// <summary>
	/// Palette shared by all vehicles; each vehicle stores an index into it. Missing keys read as
	/// 0, so the first colour is every vehicle's default and the array needs at least one entry. A
	/// saved index at or beyond the array's length throws when read.
	/// </summary>
	public Color [] VehicleColors;

	void Start()
	{
		// Setting color on these Material assets changes every renderer that shares them, not just
		// one object.
		V1MainColor.color=VehicleColors[PlayerPrefs.GetInt("V1Color")];
		V2MainColor.color=VehicleColors[PlayerPrefs.GetInt("V2Color")];
		V3MainColor.color=VehicleColors[PlayerPrefs.GetInt("V3Color")];
		V4MainColor.color=VehicleColors[PlayerPrefs.GetInt("V4Color")];
		V5MainColor.color=VehicleColors[PlayerPrefs.GetInt("V5Color")];
		V6MainColor.color=VehicleColors[PlayerPrefs.GetInt("V6Color")];
		V7MainColor.color=VehicleColors[PlayerPrefs.GetInt("V7Color")];
		V8MainColor.color=VehicleColors[PlayerPrefs.GetInt("V8Color")];
		V9MainColor.color=VehicleColors[PlayerPrefs.GetInt("V9Color")];
		V10MainColor.color=VehicleColors[PlayerPrefs.GetInt("V10Color")];
		V11MainColor.color=VehicleColors[PlayerPrefs.GetInt("V11Color")];
		V12MainColor.color=VehicleColors[PlayerPrefs.GetInt("V12Color")];

		// A missing "CurrentV" reads as 0 and, like any value above 12, matches no branch, so
		// ColorText keeps its existing colour.
		if (PlayerPrefs.GetInt ("CurrentV") == 1) 
		{
			ColorText.color=VehicleColors[PlayerPrefs.GetInt("V1Color")];
		} 
		else if (PlayerPrefs.GetInt ("CurrentV") == 2) 
		{
			ColorText.color=VehicleColors[PlayerPrefs.GetInt("V2Color")];
		}
		else if (PlayerPrefs.GetInt ("CurrentV") == 3) 
		{
			ColorText.color=VehicleColors[PlayerPrefs.GetInt("V3Color")];
		}

		else if (PlayerPrefs.GetInt ("CurrentV") == 4) 
		{
			ColorText.color=VehicleColors[PlayerPrefs.GetInt("V4Color")];
		}

		else if (PlayerPrefs.GetInt ("CurrentV") == 5) 
		{
			ColorText.color=VehicleColors[PlayerPrefs.GetInt("V5Color")];
		}

		else if (PlayerPrefs.GetInt ("CurrentV") == 6) 
		{
			ColorText.color=VehicleColors[PlayerPrefs.GetInt("V6Color")];
		}

		else if (PlayerPrefs.GetInt ("CurrentV") == 7) 
		{
			ColorText.color=VehicleColors[PlayerPrefs.GetInt("V7Color")];
		}

		else if (PlayerPrefs.GetInt ("CurrentV") == 8) 
		{
			ColorText.color=VehicleColors[PlayerPrefs.GetInt("V8Color")];
		}

		else if (PlayerPrefs.GetInt ("CurrentV") == 9) 
		{
			ColorText.color=VehicleColors[PlayerPrefs.GetInt("V9Color")];
		}

		else if (PlayerPrefs.GetInt ("CurrentV") == 10) 
		{
			ColorText.color=VehicleColors[PlayerPrefs.GetInt("V10Color")];
		}

		else if (PlayerPrefs.GetInt ("CurrentV") == 11) 
		{
			ColorText.color=VehicleColors[PlayerPrefs.GetInt("V11Color")];
		}

		else if (PlayerPrefs.GetInt ("CurrentV") == 12) 
		{
			ColorText.color=VehicleColors[PlayerPrefs.GetInt("V12Color")];
		}


	}

	/// <summary>
	/// Reapplies the saved colour of one vehicle to both ColorText and its material without
	/// changing the stored index; numbers outside 1 to 12 do nothing.
	/// </summary>
	public void SetColorText(int vehiclenumber)
	{
		if(vehiclenumber==1)
		{
			ColorText.color=VehicleColors[PlayerPrefs.GetInt("V1Color")];
			V1MainColor.color=VehicleColors[PlayerPrefs.GetInt("V1Color")];
		}
		else if (vehiclenumber == 2)
		{
			ColorText.color=VehicleColors[PlayerPrefs.GetInt("V2Color")];
			V2MainColor.color=VehicleColors[PlayerPrefs.GetInt("V2Color")];
		}

		else if (vehiclenumber == 3)
		{
			ColorText.color=VehicleColors[PlayerPrefs.GetInt("V3Color")];
			V3MainColor.color=VehicleColors[PlayerPrefs.GetInt("V3Color")];
		}

		else if (vehiclenumber == 4)
		{
			ColorText.color=VehicleColors[PlayerPrefs.GetInt("V4Color")];
			V4MainColor.color=VehicleColors[PlayerPrefs.GetInt("V4Color")];
		}
		else if (vehiclenumber == 5)
		{
			ColorText.color=VehicleColors[PlayerPrefs.GetInt("V5Color")];
			V5MainColor.color=VehicleColors[PlayerPrefs.GetInt("V5Color")];
		}
		else if (vehiclenumber == 6)
		{
			ColorText.color=VehicleColors[PlayerPrefs.GetInt("V6Color")];
			V6MainColor.color=VehicleColors[PlayerPrefs.GetInt("V6Color")];
		}
		else if (vehiclenumber == 7)
		{
			ColorText.color=VehicleColors[PlayerPrefs.GetInt("V7Color")];
			V7MainColor.color=VehicleColors[PlayerPrefs.GetInt("V7Color")];
		}
		else if (vehiclenumber == 8)
		{
			ColorText.color=VehicleColors[PlayerPrefs.GetInt("V8Color")];
			V8MainColor.color=VehicleColors[PlayerPrefs.GetInt("V8Color")];
		}
		else if (vehiclenumber == 9)
		{
			ColorText.color=VehicleColors[PlayerPrefs.GetInt("V9Color")];
			V9MainColor.color=VehicleColors[PlayerPrefs.GetInt("V9Color")];
		}
		else if (vehiclenumber == 10)
		{
			ColorText.color=VehicleColors[PlayerPrefs.GetInt("V10Color")];
			V10MainColor.color=VehicleColors[PlayerPrefs.GetInt("V10Color")];
		}
		else if (vehiclenumber == 11)
		{
			ColorText.color=VehicleColors[PlayerPrefs.GetInt("V11Color")];
			V11MainColor.color=VehicleColors[PlayerPrefs.GetInt("V11Color")];
		}
		else if (vehiclenumber == 12)
		{
			ColorText.color=VehicleColors[PlayerPrefs.GetInt("V12Color")];
			V12MainColor.color=VehicleColors[PlayerPrefs.GetInt("V12Color")];
		}
	}

	/// <summary>
	/// Picks a random palette index, stores it as that vehicle's colour and applies it to the
	/// material and ColorText in the same step, so the saved choice and the shown colour match. The
	/// draw can repeat the current index, which leaves the colour unchanged.
	/// </summary>
	public void ChangeColor(int vehicle)
	{
		if (vehicle == 1) 
		{
			// The integer Random.Range excludes its upper bound, so with eight colours the index
			// is 0 to 7; with an empty palette it returns 0 and the array access throws.
			int colorindex=UnityEngine.Random.Range(0,VehicleColors.Length);
			// PlayerPrefs.SetInt only updates the preference in memory; Unity writes it to storage
			// on a normal quit or an explicit PlayerPrefs.Save.
			PlayerPrefs.SetInt("V1Color",colorindex);
			V1MainColor.color=VehicleColors[colorindex];
			ColorText.color=VehicleColors[colorindex];
		}
		else if (vehicle == 2) 
		{
			int colorindex=UnityEngine.Random.Range(0,VehicleColors.Length);
			PlayerPrefs.SetInt("V2Color",colorindex);
			V2MainColor.color=VehicleColors[colorindex];
			ColorText.color=VehicleColors[colorindex];
		}
		else if (vehicle == 3)
		{
			int colorindex=UnityEngine.Random.Range(0,VehicleColors.Length);
			PlayerPrefs.SetInt("V3Color",colorindex);
			V3MainColor.color=VehicleColors[colorindex];
			ColorText.color=VehicleColors[colorindex];
		}
		else if (vehicle == 4)
		{
			int colorindex=UnityEngine.Random.Range(0,VehicleColors.Length);
			PlayerPrefs.SetInt("V4Color",colorindex);
			V4MainColor.color=VehicleColors[colorindex];
			ColorText.color=VehicleColors[colorindex];
		}
		else if (vehicle == 5)
		{
			int colorindex=UnityEngine.Random.Range(0,VehicleColors.Length);
			PlayerPrefs.SetInt("V5Color",colorindex);
			V5MainColor.color=VehicleColors[colorindex];
			ColorText.color=VehicleColors[colorindex];
		}
		else if (vehicle == 6)
		{
			int colorindex=UnityEngine.Random.Range(0,VehicleColors.Length);
			PlayerPrefs.SetInt("V6Color",colorindex);
			V6MainColor.color=VehicleColors[colorindex];
			ColorText.color=VehicleColors[colorindex];
		}
		else if (vehicle == 7)
		{
			int colorindex=UnityEngine.Random.Range(0,VehicleColors.Length);
			PlayerPrefs.SetInt("V7Color",colorindex);
			V7MainColor.color=VehicleColors[colorindex];
			ColorText.color=VehicleColors[colorindex];
		}
		else if (vehicle == 8)
		{
			int colorindex=UnityEngine.Random.Range(0,VehicleColors.Length);
			PlayerPrefs.SetInt("V8Color",colorindex);
			V8MainColor.color=VehicleColors[colorindex];
			ColorText.color=VehicleColors[colorindex];
		}
		else if (vehicle == 9)
		{
			int colorindex=UnityEngine.Random.Range(0,VehicleColors.Length);
			PlayerPrefs.SetInt("V9Color",colorindex);
			V9MainColor.color=VehicleColors[colorindex];
			ColorText.color=VehicleColors[colorindex];
		}
		else if (vehicle == 10)
		{
			int colorindex=UnityEngine.Random.Range(0,VehicleColors.Length);
			PlayerPrefs.SetInt("V10Color",colorindex);
			V10MainColor.color=VehicleColors[colorindex];
			ColorText.color=VehicleColors[colorindex];
		}
		else if (vehicle == 11)
		{
			int colorindex=UnityEngine.Random.Range(0,VehicleColors.Length);
			PlayerPrefs.SetInt("V11Color",colorindex);
			V11MainColor.color=VehicleColors[colorindex];
			ColorText.color=VehicleColors[colorindex];
		}
		else if (vehicle == 12)
		{
			int colorindex=UnityEngine.Random.Range(0,VehicleColors.Length);
			PlayerPrefs.SetInt("V12Color",colorindex);
			V12MainColor.color=VehicleColors[colorindex];
			ColorText.color=VehicleColors[colorindex];
		}
	}
	
}
