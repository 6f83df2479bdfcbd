/*
 * Destroys the bullet once its lifetime, counted from Init in FixedUpdate, exceeds maxLifetime, or
 * as soon as it enters any trigger.
 */
using UnityEngine;

[AddComponentMenu("ControlFreak-Demos-CS/BulletCS")]
public class BulletCS : MonoBehaviour {

	GunCS gun;
	float lifetime;
	public float maxLifetime = 5f;
	
	public void Init(GunCS gun) {
		this.gun = gun;
		this.lifetime = 0f;
	}
	
	void FixedUpdate() {
		if ((lifetime += Time.deltaTime) > maxLifetime) {
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter(Collider objectHit) {
		if (gun != null) {
		}
		Destroy(gameObject);
	}
	
}
