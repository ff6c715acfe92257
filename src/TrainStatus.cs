/*
 * State of one car (Train<i>): its number and whether it has crashed. A crashed car drops its
 * pass-check markers; PressTrain pushes the car forward for the time it has added.
 */
using UnityEngine;
using System.Collections;

public class TrainStatus : MonoBehaviour {

	public int TrainId;
	public bool Crash;

	//押す残り時間
	float _limitTime;

	//通過判定(Front・Rear)を消す
	public void DestroyObj () {
		if (transform.FindChild("Front")) Destroy(transform.FindChild("Front").gameObject);
		if (transform.FindChild("Rear")) Destroy(transform.FindChild("Rear").gameObject);
	}

	public void SetLimitTime (float time) {
		_limitTime += time;
	}

	//残り時間の間前へ押す
	public IEnumerator PressMoment (int power) {
		while (_limitTime > 0f) {
			GetComponent<Rigidbody>().AddRelativeForce(0f, 0f, power);
			_limitTime -= Time.deltaTime;
			yield return null;
		}
	}
}
