/*
 * Spins the object at rotSpeed degrees per second, applying accumulated Euler angles on top of its
 * rotation at Start.
 */
using UnityEngine;

[AddComponentMenu("ControlFreak-Demos-CS/SimpleRotatorCS")]
public class SimpleRotatorCS : MonoBehaviour {
	
	public Vector3 rotSpeed = new Vector3(0f, 90f, 0f);
	Quaternion initialRot;
	Vector3 curRot;

	void Start () {
		initialRot = transform.localRotation;
	}

	void Update () {
		curRot += rotSpeed * Time.deltaTime;
		transform.localRotation = Quaternion.Euler(curRot) * initialRot;
	}
}
