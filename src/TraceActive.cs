/*
 * While active, either opens the parent TraceCam's two-second window when passActive is set, or
 * makes activeCol's TraceActive ignore entries for two seconds.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 自動挙動
/// 動体が入るとカメラ操作ができなくなり、カメラを稼働させる（オフになると戻り、trueで止める処理を経て上３０度でストップ）
/// </summary>
public class TraceActive : MonoBehaviour {

	//動かすかオフにするかの条件
	public bool passActive;

	//動作オンオフ
	public bool active;

	//通過判定をしたオブジェクト
	public GameObject activeCol;

	public GameObject camPoint;

//----------------------------------------------------
	//当たり判定
	void OnTriggerEnter (Collider other){
		
		//動作オンオフ
		if(!active)return;
		
		
		//動体が入ってきたならば
		if(passActive){
			StartCoroutine(transform.parent.GetComponent<TraceCam>().ActiveOn());
		
		//動体通り過ぎたならば
		}else{
			StartCoroutine(activeCol.GetComponent<TraceActive>().ActiveOff());


		}
	}

	//動作オフ処理
	public IEnumerator ActiveOff () {

		active = false;

		// The coroutine runs on this component but changes activeCol's flag, which turns back on
		// after 2 s.
		yield return new WaitForSeconds(2.0F);
		active=true;
		yield break;
	}
}
