/*
 * Animates one barrier and its lamps from UpDownMode, which FumikiriStatus sets: 2 lowers, 1 holds
 * down, 3 raises, 0 idles.
 */
using UnityEngine;
using System.Collections;

public class SyadanUpDown : MonoBehaviour {
	public int UpDownMode;
	float _xRotation = -50.0f;
	float _xRot;
	public GameObject[] Lamp;
	public Material[] SignalMat;
	public GameObject Sound;
	bool _tenmetsu;

	/// <summary>
	/// Swaps the two lamps every 0.5 s and restarts itself by name until UpDownMode is 0, then
	/// turns both lamps and the sound off and clears _tenmetsu so Update can start it again.
	/// </summary>
	IEnumerator LampOnOff () {
		Lamp[1].GetComponent<Renderer>().material = SignalMat[1];
		Lamp[2].GetComponent<Renderer>().material = SignalMat[0];
		yield return new WaitForSeconds(0.5f);
		Lamp[2].GetComponent<Renderer>().material = SignalMat[1];
		Lamp[1].GetComponent<Renderer>().material = SignalMat[0];
		yield return new WaitForSeconds(0.5f);
		if (UpDownMode == 0) {
			Lamp[1].GetComponent<Renderer>().material = SignalMat[0];
			Lamp[2].GetComponent<Renderer>().material = SignalMat[0];
			if (Sound) {
				Sound.SetActive(false);
			}
			_tenmetsu = false;
			StopCoroutine("LampOnOff");
		} else {
			StartCoroutine("LampOnOff");
		}
	}
	// Update is called once per frame
	void Update () {
		if (UpDownMode == 0) {
			return;
		} else {
			if (!_tenmetsu) {
				_tenmetsu = true;
				StartCoroutine("LampOnOff");
				if (Sound) {
					Sound.SetActive(true);
				}
			}
		}
		if (UpDownMode == 2) {
			// With _xRotation at -50, lowering goes from 0 to -90 degrees at 50 degrees per
			// second, about 1.8 s, then sets mode 1; raising returns to 0 at the same rate and
			// sets mode 0.
			_xRot += _xRotation * Time.deltaTime;
			if (_xRot < -90.0f) {
				_xRot = -90.0f;
				UpDownMode = 1;
			}
		} else if (UpDownMode == 3) {
			_xRot -= _xRotation * Time.deltaTime;
			if (_xRot > 0.0f) {
				_xRot = 0.0f;
				UpDownMode = 0;
			}
		}
		transform.localEulerAngles = new Vector3(_xRot, 0.0f, 0.0f);
	}
}
