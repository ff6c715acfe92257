using UnityEngine;

public class ShipCol : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	void OnTriggerEnter(Collider other){
		//ターゲットを通過
		if(other.tag == "ShipTarget"){
			transform.parent.GetComponent<ShipControl>().NextTarget();
		}
	}
}
