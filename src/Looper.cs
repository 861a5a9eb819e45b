/*
 * Removes a meteor when it reaches this trigger, then asks the camera script to spawn the next
 * meteor.
 */
using UnityEngine;

public class Looper : MonoBehaviour 
{
	public CameraTracksShip objCam;
	GameObject meteorToBeDestroyed;
	bool isMaking;
	void OnTriggerEnter2D (Collider2D collider) 
	{
		if(collider.tag == "meteor" && !isMaking)
		{
			// Blocks nested entries while a removal and spawn are in progress.
			isMaking = true;
			// The collider belongs to a child object, so the loop climbs through parents. It stops
			// at the first object named after a prefab or that prefab's "(Clone)" instance.
			meteorToBeDestroyed = collider.transform.parent.gameObject;
			
			int size = CameraTracksShip.nameMet.Length;int i=0;
			
			bool destroyed = false;
			string name = string.Empty;
			do
			{
				for (i=0; i<size; i++) 
				{
					name = CameraTracksShip.nameMet[i] + "(Clone)";
					if(meteorToBeDestroyed.name == CameraTracksShip.nameMet[i] || meteorToBeDestroyed.name == name)
					{  
						Destroy (meteorToBeDestroyed);
						destroyed = true;
					}
				}
				if(!destroyed)
				{
					meteorToBeDestroyed = meteorToBeDestroyed.transform.parent.gameObject;
				}
			}while(!destroyed);
			
			objCam.makeMeteor();
			
			isMaking = false;
		}
	}
}
