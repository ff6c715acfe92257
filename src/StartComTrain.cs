using UnityEngine;

/// <summary>
/// The first time a train front enters, calls AddAutoBrakeCnt(false) on the parent TrainMain. It
/// then destroys AnotherStartPoint, if set, and this trigger.
/// </summary>
public class StartComTrain : MonoBehaviour {

	//編成車の開始ポイント(視線確保用)
	public GameObject AnotherStartPoint;

	//一回のみ
	bool _once;

//------------------------------------------------------------
//初期化処理
	void Start () {
		_once = false;
	}

	//当たったら介添えカウント上昇
	void OnTriggerEnter (Collider other){
		
		//一回のみの場合
		if(_once) return;

		//編成車両にセットされているスクリプトを取得する
		if (!other.GetComponent<PassCheckStatus>()) return;
		
		//前方車両でないならば実行しない
		if (other.GetComponent<PassCheckStatus>().PassCheckType != Config.PassCheckType.Front) return;

		// Destroy only takes effect at the end of the frame. This flag stops a second collider
		// entering in the same frame from counting again.
		_once = true;

		//介添えカウント上昇
		transform.parent.GetComponent<TrainMain>().AddAutoBrakeCnt(false);
		
		//スタート地点を破壊する
		if(AnotherStartPoint){
			Destroy(AnotherStartPoint.gameObject);
		}
		//自身のオブジェクトを破壊する
		Destroy (gameObject);
		
	}
}
