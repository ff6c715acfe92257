/*
 * Holds a set of objects and the number of the last checkpoint passed. ActiveObjOnOff children
 * switch the objects through ActiveSetObjs.
 */
using UnityEngine;

/// <summary>
/// オブジェクト複数のオンオフ管理
/// </summary>
public class ActiveObj : MonoBehaviour {

	//複数のオブジェクトを管理したい場合使う
	public GameObject[] ActObjs;

	//通過したチェックポイント
	public int PassId;

//---------------------------------------------------------------
//初期化処理
	void Start () {
		PassId = 1;
	}

//---------------------------------------------------------------
//指示に合わせてオブジェクトのオンオフ(配列指定)
	public void ActiveSetObjs(bool[] active){
		// Index 0 is never used, and ActObjs needs at least as many entries as active.
		for(int i = 1; i < active.Length; i++){
			if(active[i]){
				ActObjs[i].SetActive(true);
			}else{
				ActObjs[i].SetActive(false);
			}
		}
	}
}
