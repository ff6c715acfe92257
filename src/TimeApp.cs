/*
 * Shows a time as six images: CountUtility.MakeTime yields a value per slot 1 to 6, each indexing
 * GuiTime; slot 0 is unused.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeApp : MonoBehaviour {
	public Texture2D[] GuiTime;
	public GameObject[] TimeArr;
	UnityEngine.UI.RawImage[] _time = new UnityEngine.UI.RawImage[7];
	int[] _times;
	
	// Use this for initialization
	void Start () {
		for (int i = 1; i <= 6; i++) {
			_time[i] = TimeArr[i].GetComponent<UnityEngine.UI.RawImage>();
		}
	}
	
	public void UpdateTime (int time) {
		_times = CountUtility.MakeTime(time);
		for (int i = 1; i <= 6; i++) {
			_time[i].texture = GuiTime[_times[i]];
		}
	}
}
