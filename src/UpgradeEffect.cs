/*
 * Sets this object's particle system back to white and stops it when reset.
 */
using UnityEngine;

public class UpgradeEffect : MonoBehaviour,IReset {

	ParticleSystem ps;
	void OnDisable(){		
	}

	void Awake()
	{
		ps = GetComponent<ParticleSystem> ();
	}

	public void ResetToDefaults(){
		ps.startColor = Color.white;
		ps.Stop ();
	}

}
