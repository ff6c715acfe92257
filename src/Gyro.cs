using UnityEngine;

public class Gyro : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void LateUpdate(){
	}
}
