/*
 * Brakes the train that owns this trigger while another train's collider is inside it. An entering
 * Player, Rear, ComFront or ComRear collider adds an auto-brake count on the TrainMain two levels
 * up, and the matching exit removes one. Because entry and exit filter the same way, the counts
 * stay balanced.
 */
using UnityEngine;

public class HitCheck : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	void OnTriggerEnter(Collider other){
		if (!other.GetComponent<PassCheckStatus> ()) {
			return;
		}
		// Hit colliders and objects without PassCheckStatus are ignored here and on exit.
		if (other.GetComponent<PassCheckStatus> ().PassCheckType != Config.PassCheckType.Rear
		    && other.GetComponent<PassCheckStatus> ().PassCheckType != Config.PassCheckType.ComRear
		    && other.GetComponent<PassCheckStatus> ().PassCheckType != Config.PassCheckType.Player
		    && other.GetComponent<PassCheckStatus> ().PassCheckType != Config.PassCheckType.ComFront)
			return;
		transform.parent.parent.GetComponent<TrainMain> ().AddAutoBrakeCnt (true); 
	}
		
	void OnTriggerExit(Collider other){
		if (!other.GetComponent<PassCheckStatus> ()) {
			return;
		}
		if (other.GetComponent<PassCheckStatus> ().PassCheckType != Config.PassCheckType.Rear
		    && other.GetComponent<PassCheckStatus> ().PassCheckType != Config.PassCheckType.ComRear
		    && other.GetComponent<PassCheckStatus> ().PassCheckType != Config.PassCheckType.Player
		    && other.GetComponent<PassCheckStatus> ().PassCheckType != Config.PassCheckType.ComFront)
			return;
		transform.parent.parent.GetComponent<TrainMain> ().AddAutoBrakeCnt (false); 
	}
}
