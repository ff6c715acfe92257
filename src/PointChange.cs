/*
 * Holds a junction's state: two track pieces in PointGd that are switched as a pair, signal
 * objects, pass counts, and flags set by the trigger zones. Start resets the counters, enables the
 * default route, and runs the default signal setup. Trigger scripts call ChangePoint, the
 * pass-count methods and the signal methods. A computer train stored with SetComTrain is later
 * released by StartTrain.
 */
using UnityEngine;
using System.Collections;

public class PointChange : MonoBehaviour {

	public int SelectPointId;

	public GameObject[] PointGd;
	public GameObject[] Signals;
	public int[] DefaultSignals;
	public int DefaultRoute = 1;
	private bool _showPanel;
	private TrainMain _comTrainMain;
	private int point;
	private bool _reverse;
	private int _nowPassCol;
	/// <summary>
	/// Start fills only rows 1 to 3; row 0 stays null.
	/// </summary>
	public int[][] entryCnt = new int[4][];
	private int[] _routeNo = new int[3];
	public int NowRevId;
	public bool SelectEnable;
	public int EnterCnt;
	public int[] PassCnt = new int[4];
	void Start () {
		entryCnt[1] = new int[3];
		entryCnt[2] = new int[3];
		entryCnt[3] = new int[3];
		EnterCnt = 0;
		SelectEnable = true;
		NowRevId = 0;
		_routeNo[1] = 0;
		_routeNo[2] = 0;
		panel = true;
		nowCol = 3;
		if (DefaultRoute != 0) {
			ChangePointDefault();
		}
		if (DefaultSignals.Length >= 1) {
			StartCoroutine("ChangeSingnalDefault");
		}
	}

	public bool panel {
		get{ return _showPanel; }
		set{ _showPanel = value; }
	}

	public int nowCol {
		get{ return _nowPassCol; }
		set{ _nowPassCol = value; }
	}


	/// <summary>
	/// Route ids are 1 or 2. Enabling PointGd[1] hides PointGd[2], and the reverse. A value of 0
	/// leaves the point unchanged.
	/// </summary>
	public void ChangePoint(int pointId){
		if (pointId == 0)
			return;
		PointGd [pointId].SetActive (true);
		PointGd [3-pointId].SetActive (false);
	}

	public  void AddPassCnt(int PlayerCom, bool add = true){
		if (add) {
			PassCnt [PlayerCom] += 1;
		} else {
			PassCnt [PlayerCom] -= 1; 
			// Clamped at zero, so extra removals never make the count negative.
			if(PassCnt [PlayerCom] < 0){
				PassCnt [PlayerCom] = 0;
			}
		}
	}

	public void ResetPassCnt(){
		PassCnt[1] = 0;
		PassCnt[2] = 0;
	}

	public int  GetPassCnt(int passId){
		return PassCnt [passId];
	}

	public void SetComTrain(GameObject obj){
		_comTrainMain = obj.GetComponent<TrainMain> ();
	}

	public void StartTrain(){
		if (!_comTrainMain)
			return;
		_comTrainMain.AddAutoBrakeCnt (false);
	}

	public void ChangeSignal(int signalNo, int signalId){
		Signals [signalNo].GetComponent<SignalStatus> ().ChangeSignal (signalId);
	}

	public void ChangePointDefault(){
		ChangePoint (DefaultRoute);
	}

	public void ChangePointDefaultRev(){
		ChangePoint (3-DefaultRoute);
	}

	public void ChangeComPoint(){
		ChangePoint (_comTrainMain.GetNowRoute ());
	}

	public IEnumerator ChangeSingnalDefault(){
		// Index 0 is skipped. Each signal's InitSet finishes before the next one starts.
		for (int i = 1; i < DefaultSignals.Length; i++) {
			if(DefaultSignals[i] != 0){
				yield return StartCoroutine (Signals[i].GetComponent<SignalStatus>().InitSet(DefaultSignals[i]));
			}
		}
	}
		
	public void ChangeRedSign(bool enter){
		if (enter) {
			EnterCnt += 1;
		} else {
			EnterCnt -= 1;
		}
		int sig;
		// Any occupant sets every signal from index 1 to Stop. Two entries and one exit leave
		// EnterCnt at 1, so the signals stay at Stop.
		if (EnterCnt >= 1) {
			sig = (int)Config.SignalName.Stop;
		} else {
			sig = (int)Config.SignalName.Forward;
		}
		for(int i = 1; i < Signals.Length; i++){
			ChangeSignal(i, sig);
		}
	}

	public void ChangeSignalSign(int singalId){
		for (int i = 1; i < Signals.Length; i++) {
			ChangeSignal(i, singalId);
		}
	}

}
