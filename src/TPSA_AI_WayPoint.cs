/*
 * Marks a waypoint. It caches its own transform, copies that transform's position into a public
 * field each frame, and draws a cyan editor sphere of radius 0.5, or red at 0.6 when selected.
 */
using UnityEngine;

public class TPSA_AI_WayPoint : MonoBehaviour 
{
	[HideInInspector]
	public Transform current;
	[HideInInspector]
	public Vector3 position;
	
	void Awake()
	{
		current = transform;
		
	}
	
	
	void Update()
	{
		if(position != current.position)
		{
			position = current.position;
		}
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.cyan;
		Gizmos.DrawSphere(transform.position, 0.5f);

	}
	
	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(transform.position, 0.6f);

	}
}
