/*
 * Spawns a copy of SPRA at each entering collider's position and rotation.
 */
using UnityEngine;

public class SPlash : MonoBehaviour {

	public GameObject SPRA; //SPLASH追加

	int _step;



	// Use this for initialization
	void Start () {
		_step=0;


	}

	void OnTriggerEnter(Collider other)
	{
		Instantiate(SPRA, other.transform.position, other.transform.rotation );
	}
	
}
