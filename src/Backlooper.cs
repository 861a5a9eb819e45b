/*
 * Moves any background object entering this trigger 40 units up, so backgrounds keep recycling.
 */
using UnityEngine;

public class Backlooper : MonoBehaviour 
{
	
	void OnTriggerEnter2D (Collider2D collider) 
	{
		if(collider.tag == "background")
		{
			Vector3 pos = collider.transform.position;
			pos.y += 40f;
			collider.transform.position = pos;
		}
	}
}
