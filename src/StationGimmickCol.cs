/*
 * Triggers at a gimmick station that react to the computer train's colliders. In mode 1 a ComFront
 * collider makes its train brake and starts StationActive. In mode 2 the last car's ComRear
 * collider starts StationActive again and removes the train after a delay.
 */
using UnityEngine;

public class StationGimmickCol : MonoBehaviour {

	public int ColMode;

	StationGimmick gimmick;

	// Use this for initialization
	void Start () {
		gimmick = transform.parent.GetComponent<StationGimmick>();
	}

	void OnTriggerEnter(Collider other){
		if(!other.GetComponent<PassCheckStatus>()){
			return;
		}

		if(ColMode == 1){
			//ポイントを切り替える
			if(other.GetComponent<PassCheckStatus>().PassCheckType != Config.PassCheckType.ComFront)
				return;

			other.transform.parent.parent.GetComponent<TrainMain>().AddAutoBrakeCnt(true);

			StartCoroutine(gimmick.StationActive());
		}else if(ColMode == 2){
			//ポイントを切り替える
			if(other.GetComponent<PassCheckStatus>().PassCheckType != Config.PassCheckType.ComRear)
				return;

			if(other.transform.parent.parent.GetComponent<TrainMain>().EndTrainId != other.transform.parent.GetComponent<TrainStatus>().TrainId)
				return;

			StartCoroutine(gimmick.StationActive());
			
			// The 5 second delay keeps the train in the scene for that time after its last car
			// passes.
			Destroy(other.transform.parent.parent.gameObject, 5f);
		}
	}
}
