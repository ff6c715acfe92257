/*
 * Keeps per-station state: the stop-or-pass schedule across visits, bonus scores, start and end
 * flags, and references to the check, signal and stopper. StationArrival calls GetStopStat, then
 * AddStopCnt, on each visit. Start sets the signal to Forward and picks a texture number. In
 * learning mode, Update turns the start station into a stop once.
 */
using UnityEngine;

public class StationStatus : MonoBehaviour {
	public bool StationGimmick;

	public bool[] StationStop;

	public int[] BonusScore = new int[3];

	public bool StartStation;
	public bool EndStation;

	public GameObject StationCheck;
	public GameObject Signal;

	public GameObject Stopper;

	private int _stopCnt;

	private bool _once;

	Config.StationGimmickType _gimmType;

	private int _textureNo;

	// Use this for initialization
	void Start () {
		_once = false;

		// Counting starts at 1, so StationStop[0] is never read.
		_stopCnt = 1;

		StartCoroutine(Signal.GetComponent<SignalStatus>().InitSet((int)Config.SignalName.Forward));

		if(StationGimmick){
			_gimmType = transform.parent.parent.GetComponent<StationGimmick>().GimmType;

			if(_gimmType == Config.StationGimmickType.Default){
				// A gimmick type other than these two leaves TextureNo at its default of 0.
				TextureNo = 24;
			}else if(_gimmType == Config.StationGimmickType.Passing){
				TextureNo = 25;
			}

		}else{
			TextureNo = 0;
		}
	}

	public int TextureNo{
		get{
			return _textureNo;
		}
		
		set{
			_textureNo = value;
		}
	}

	// Update is called once per frame
	void Update () {
		if(_once) {
			return;
		}

		//最初の止まるのみ適用（配置駅じゃない）すでにON稼働中の物は無視する
		if(StartStation && Config.gameMode == (int)Config.GameMode.LEARNING){
			if(Stopper){
				Stopper.SetActive(true);
			}

			_once = true;
			transform.FindChild("StationCheck").GetComponent<StationCheck>().ChangeActive(true);
			
			StartCoroutine(Signal.GetComponent<SignalStatus>().InitSet((int)Config.SignalName.Stop));
		}
	}

	//停車する駅かどうかを取得
	public bool GetStopStat(){
		return this.StationStop[_stopCnt];
	}

	public void AddStopCnt(){
		_stopCnt++;

		// Holds at the last index. With Length 3 the counter goes 1, 2 and then stays at 2, so the
		// last entry applies to every later visit.
		if(_stopCnt == StationStop.Length){
			_stopCnt--;
		}
	}

	public void ChangeSignal(int signalId){
		// Without a Signal reference the request is ignored.
		if(!Signal){
			return;
		}
		
		Signal.GetComponent<SignalStatus>().ChangeSignal(signalId);
	}
}
