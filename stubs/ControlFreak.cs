// Replaces the Control Freak demo's gun, which BulletCS only holds.
using UnityEngine;

public class GunCS : MonoBehaviour
{
}
