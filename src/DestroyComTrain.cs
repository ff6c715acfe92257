using UnityEngine;

/// <summary>
/// 編成車の車両の先頭当たり判定を取り、編成車を消す（外的要因で使用不可になったときに使います）
/// </summary>
public class DestroyComTrain : MonoBehaviour {

	//当たったら編成車破棄
	void OnTriggerEnter (Collider other){
		
		//編成車両にセットされているスクリプトを取得する
		if (!other.GetComponent<PassCheckStatus>()) return;
		
		//前方車両でないならば実行しない
		if (other.GetComponent<PassCheckStatus>().PassCheckType != Config.PassCheckType.ComFront) return;
		
		//自身の車両を破棄する
		Destroy (transform.parent.parent.gameObject);
	}
}
