/*
 * Loads the Level1 scene when this object is clicked or tapped.
 */
using UnityEngine;

public class PlayScript : MonoBehaviour 
{
	void OnMouseDown()
	{		
		Application.LoadLevel ("Level1");
	}
}
