/*
 * Declares a parameterless JumpDelegate and a static holder for one shared AS_Environment
 * reference.
 */
using UnityEngine;


	public delegate void JumpDelegate ();

public static class AS_SniperKit
	{
		public static AS_Environment Environment;
	}
