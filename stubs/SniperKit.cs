// Replaces the sniper kit's parts the scripts name: the gun with its clip, and the environment.
using UnityEngine;

public class Gun : MonoBehaviour
{
	public int Clip;
}

public class AS_Environment : MonoBehaviour
{
}
