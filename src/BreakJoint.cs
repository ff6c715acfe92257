/*
 * Detects when a train car has left the rails and breaks it apart. Each frame, Update casts a ray
 * down onto the Rails layer. Time spent without a hit tagged "GD" builds up, and once it reaches
 * _breakTime, CrashTrain runs. ExtendBreak raises that limit for a while and counts overlapping
 * extensions, so the one-second limit comes back only when the last one ends. CrashTrain marks the
 * car crashed and removes its joints and hinge links. It then updates the root train's end id and
 * GUI, starts game over for car 1, and flags the later cars as crashed.
 */
using UnityEngine;
using System.Collections;
public class BreakJoint : MonoBehaviour {

	public GameObject TrainJointFront;
	public GameObject JointFront;
	public GameObject TrainJointRear;
	public GameObject JointRear;
	public GameObject[] Joint;
	private RaycastHit hit;
	private bool _brake;
	private int layerMask;
	private GameController _gameCont;

	private float _time;
	private TrainMain _trainMain;
	private float _breakTime;

	private int _breakCnt;
	private TrainStatus _trainStatus;
	void Start () {
		_brake = false;
		_time = 0;
		_breakTime = 1.0f;
		_breakCnt = 0;
		layerMask = LayerMask.GetMask ("Rails");
		_gameCont = GameObject.FindWithTag("GameController").GetComponent<GameController> ();
		_trainMain = transform.parent.parent.GetComponent<TrainMain> ();
		_trainStatus = transform.parent.GetComponent<TrainStatus> ();
	}

	void Update(){
		if (_brake)
			return;
		
		if (_trainStatus.Crash)
			return;

		// The ray reaches 10 units down. A hit tagged "GD" resets the timer, while any other hit,
		// or no hit, counts as off-track time.
		if (Physics.Raycast (transform.position, -transform.up, out hit, 10.0f, layerMask)) {
			if (hit.transform.tag == "GD") {
				_time = 0;
			} else {
				_time += Time.deltaTime;
			}
		
		} else {
			_time += Time.deltaTime;
		}
		if (_time >= _breakTime) {
			CrashTrain(transform.parent.GetComponent<TrainStatus>().TrainId);
		}

	
	}
	public IEnumerator ExtendBreak(float time){
		_breakCnt += 1;
		// While any extension is active, the car must be off-track for 3600 seconds before it
		// breaks.
		_breakTime = 3600.0f;
		yield return new WaitForSeconds (time);
		_breakCnt -= 1;
		// Only the last extension to finish restores the 1-second limit. With two overlapping
		// calls, _breakCnt is still 1 after the first one ends.
		if(_breakCnt == 0){
			_breakTime = 1.0f;
		}
	}

	public void ExtendBreakTime(float time){
		StartCoroutine (ExtendBreak (time));
	}


	public void CrashTrain(int trainId){
		// Both flags guard the teardown, so it runs only once per car.
		if (_brake)
			return;
		if (_trainStatus.Crash)
			return;

		_brake = true;
		_trainStatus.Crash = true;
		if (trainId != 1) {
			Destroy (transform.parent.gameObject, 8.0f);
		}
		
		for (int i = 0; i < Joint.Length; i++) {
			if (Joint [i]) {
				Destroy (Joint [i]);
			}
		}
		transform.parent.GetComponent<TrainStatus>().DestroyObj();
		// This car and every car behind it count as lost. With EndTrainId 5 and car 3 crashing,
		// EndTrainId becomes 2.
		if (_trainMain.tag == "TrainRoot" && _trainMain.EndTrainId >= trainId) {
			_trainMain.EndTrainId = trainId - 1;
			_gameCont.ChangeTrainGui (_trainMain.EndTrainId);
		}
		if (_trainMain.tag == "TrainRoot" && trainId == 1) {
			StartCoroutine(_gameCont.AcitonGameOver ());
		}

		if (JointFront) {
			Destroy(JointFront.GetComponent<HingeJoint>());
			Destroy (JointFront);
			Destroy (TrainJointFront);
		}
		if (JointRear) {
			Destroy(JointRear.GetComponent<HingeJoint>());
			Destroy (JointRear);
			Destroy (TrainJointRear);
		}

		//爆発
		if (trainId != 1) {
			transform.FindChild ("Exprosion").gameObject.SetActive (true);
			Destroy (transform.FindChild ("Exprosion").gameObject, 2.0f);
		}
		//転倒
		for(int i = _trainMain.EndTrainId + 1; i <= 5;i++){
			if (i >= 2 && transform.parent.parent.FindChild ("Train" + i)) {
				transform.parent.parent.FindChild ("Train" + i).GetComponent<TrainStatus> ().Crash = true;
				Destroy (transform.parent.parent.FindChild ("Train" + i).gameObject, 10.0f);
			}
		}
	}
}
