using UnityEngine;
using System;

public class dailyHSScript : MonoBehaviour {

	/// <summary>
	/// Today's best score. ShipScript.gameOver saves a better one as HStoday.
	/// </summary>
	public static int dailyHS;

	void Start () 
	{
		// The day of the saved best is kept under its own key, so a new day starts again from 0.
		int today = int.Parse (DateTime.Today.ToString ("yyyyMMdd"));
		if (PlayerPrefs.GetInt ("HSday", 0) != today) 
		{
			PlayerPrefs.SetInt ("HSday", today);
			PlayerPrefs.SetInt ("HStoday", 0);
		}
		dailyHS = PlayerPrefs.GetInt ("HStoday", 0);
	}
}
