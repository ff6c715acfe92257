/*
 * When a collider tagged Check enters, reports Id to MainObject's CheckPoint, then destroys itself
 * so it reports only once.
 */
using UnityEngine;

public class CheckHit : MonoBehaviour {
	public GameObject MainObject;
	public int Id;

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Check"){
			MainObject.GetComponent<CheckPoint>().CheckStart(Id);
			Destroy(this.gameObject);
		}
	}

}
