/*
 * Holds a gimmick station's computer train, check, points and signal; Start sets the signal to
 * Caution. StationActive swaps the active PointMix1 objects, waits 2 seconds, then switches the
 * gimmick branch off in StationCheck. ChangePoint enables PointSelect[1] and disables
 * PointSelect[2].
 */
using UnityEngine;
using System.Collections;

public class StationGimmick : MonoBehaviour {

	public Config.StationGimmickType GimmType;

	public GameObject ComTrain;

	public GameObject StationCheck;

	public GameObject[] PointMix1;
	public GameObject[] PointSelect;

	public GameObject Signal;

	// Use this for initialization
	void Start () {
		StartCoroutine(Signal.GetComponent<SignalStatus>().InitSet((int)Config.SignalName.Caution));
	}

	//ターゲット駅に電車がきた
	public IEnumerator StationActive(){
		PointMix1[1].SetActive(false);
		PointMix1[2].SetActive(true);
		yield return new WaitForSeconds(2f);

		//クリアしていないチェックポイントを到着駅に変更
		StationCheck.GetComponent<StationCheck>().ChangeStationGimmick();
	}

	//ポイントを切り替えて次のだどり着く線路を決める
	public void ChangePoint(){
		// Indices 1 and 2 are used, so the PointSelect list needs at least three entries.
		if(PointSelect.Length >= 1){
			PointSelect[1].SetActive(true);
			PointSelect[2].SetActive(false);
		}
	}
}
