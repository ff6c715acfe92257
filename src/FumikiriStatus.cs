/*
 * Keeps a pass count per side at indexes 1 and 2, with 0 unused, and drives the barriers of both
 * child objects from them. After each change JudgeFumikiri picks mode 2 if any count is at least
 * 1, else 3, and sends it to each SyadanUpDown only when it differs from the last mode sent.
 */
using UnityEngine;

public class FumikiriStatus : MonoBehaviour {
	GameObject[] _fumikiri = new GameObject[3];
	int[] _passCnt;
	int _upDownMode;
	int _befUpDown;

	// Use this for initialization
	void Start () {
		_fumikiri[1] = transform.FindChild("Fumikiri1").gameObject;
		_fumikiri[2] = transform.FindChild("Fumikiri2").gameObject;
		_befUpDown = _upDownMode = 3;
		_passCnt = new int[3];
	}
	
	/// <summary>
	/// True when the opposite side, 3-colId, already counts a train.
	/// </summary>
	public bool IsChackPass(int colId) {
		if (_passCnt[3-colId] >= 1) {
			return true;
		}
		return false;
	}
	public void AddPassCnt (int colId) {
		_passCnt[colId]++;
		JudgeFumikiri();
	}
	public void ReturnPassCnt (int colId) {
		_passCnt[colId]--;
		JudgeFumikiri();
	}

	void JudgeFumikiri () {
		_upDownMode = 3;
		for (int i = 1; i < _passCnt.Length; i++) {
			if (_passCnt[i] >= 1) {
				_upDownMode = 2;
				break;
			} else {
				continue;
			}
		}
		if (_befUpDown != _upDownMode) {
			for (int i = 1; i < _fumikiri.Length; i++) {
				_fumikiri[i].transform.FindChild("syadan").GetComponent<SyadanUpDown>().UpDownMode = _upDownMode;
			}
			_befUpDown = _upDownMode;
		}
	}
}
