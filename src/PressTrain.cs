using UnityEngine;

/// <summary>
/// 後方が当たると、前方に進む指示
/// </summary>
public class PressTrain : MonoBehaviour {

	//変更値
	public int  PressPower;

	//追加する制限時間
	public float Time;

//------------------------------------------------------------
//初期化処理
	void Start () {
		
	}

//----------------------------------------------------
//後方が当たったらダッシュ指示を出す
	void OnTriggerEnter (Collider other){
		
		//編成車両にセットされているスクリプトを取得する
		if (!other.GetComponent<PassCheckStatus>()) return;
		
		//後方車両でないならば実行しない
		if (other.GetComponent<PassCheckStatus>().PassCheckType != Config.PassCheckType.Rear) return;

		//制限時間の延長
		other.transform.parent.GetComponent<TrainStatus>().SetLimitTime(Time);

		//ダッシュ指示
		StartCoroutine(other.transform.parent.GetComponent<TrainStatus>().PressMoment(PressPower));		
	}
}
