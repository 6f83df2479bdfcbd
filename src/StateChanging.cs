/*
 * Switches this enemy's EnemyScriptGeneric aiTypes by the loaded build index while the Gun on the
 * M24Gun-tagged object has Clip below 10000. Levels 1, 2 and 4 get Firing, levels 3, 5, 6 and 7
 * get WalkingFiring, and other levels leave it unchanged. The check repeats every frame, so the
 * mode is reapplied continually.
 */
using UnityEngine;

public class StateChanging : MonoBehaviour {
	public GameObject m24gun;
	// Use this for initialization
	void Start () 
	{
		m24gun = GameObject.FindGameObjectWithTag("M24Gun");
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The lookup repeats every frame, so the reference always follows the object tagged M24Gun
		// now; the Start value is overwritten before use.
		m24gun = GameObject.FindGameObjectWithTag("M24Gun");
		// The mode is written only while Clip is below 10000; at or above it, aiTypes keeps
		// whatever it already held.
		if(m24gun.GetComponent<Gun>().Clip <10000)
		{
			if(Application.loadedLevel == 1)
			{
				GetComponent<EnemyScriptGeneric>().aiTypes = AIType.Firing;

			}
			else if(Application.loadedLevel == 2)
			{
				GetComponent<EnemyScriptGeneric>().aiTypes = AIType.Firing;
			}
			else if(Application.loadedLevel == 3)
			{
				GetComponent<EnemyScriptGeneric>().aiTypes = AIType.WalkingFiring;
			}
			else if(Application.loadedLevel == 4)
			{
				GetComponent<EnemyScriptGeneric>().aiTypes = AIType.Firing;
			}
			else if(Application.loadedLevel == 5)
			{
				GetComponent<EnemyScriptGeneric>().aiTypes = AIType.WalkingFiring;
			}
			else if(Application.loadedLevel == 6)
			{
				GetComponent<EnemyScriptGeneric>().aiTypes = AIType.WalkingFiring;
			}
			else if(Application.loadedLevel == 7)
			{
				GetComponent<EnemyScriptGeneric>().aiTypes = AIType.WalkingFiring;
			}
		}
	}
}
