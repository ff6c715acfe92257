/*
 * Shows a three-lamp signal by giving children SIGNAL1 to SIGNAL3 materials from
 * GameController.ColorMat and switching Halo objects on. InitSet must run before ChangeSignal,
 * because it fills the lamp and material arrays that ChangeSignal indexes. Each aspect writes one
 * material index per lamp, then applies them all.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SignalStatus : MonoBehaviour {

	public GameObject[] Halo;

	private Material[] _colorMat = new Material[4];

	private GameObject[] _signals = new GameObject[4];
	
	private GameController _gameCont;
	/// <summary>
	/// For each lamp 1 to 3, holds an index into _colorMat; slot 0 is unused.
	/// </summary>
	private int[] _matColor = new int[4];

	// Use this for initialization
	void Start () {

	}

	public IEnumerator InitSet(int SignalId){
		//初期化
		_gameCont = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		
		for (int i = 0; i < _signals.Length; i++) {
			
			// _signals[0] stays empty because lamps are numbered from 1. Material 0 is still
			// copied, because aspects assign it to lamps (Forward gives lamps 1 and 3 material 0).
			if(i >= 1){
				_signals[i] = transform.FindChild("SIGNAL"+i).gameObject;
			}

			_colorMat[i] = _gameCont.ColorMat[i];
		}

		ChangeSignal(SignalId);

		yield return null;
	}

	public void ChangeSignal(int SignalId){
		//ハロをOFF
		OffHalo();

		// An id not listed here leaves _matColor as it was, so the lamps keep the previous aspect
		// while every halo has already been switched off.
		switch (SignalId) {
		case (int)Config.SignalName.Forward:
			_matColor[1] = 0;
			_matColor[2] = 1;
			_matColor[3] = 0;

			Halo[2].SetActive(true);

			break;
			//黄信号
		case (int)Config.SignalName.Caution:
			_matColor[1] = 2;
			_matColor[2] = 0;
			_matColor[3] = 2;

			Halo[1].SetActive(true);
			Halo[4].SetActive(true);
			break;
		case (int)Config.SignalName.Stop:
			_matColor[1] = 0;
			_matColor[2] = 3;
			_matColor[3] = 0;

			Halo[3].SetActive(true);
			break;
		}

		for (int i = 1; i < _signals.Length; i++) {
			_signals[i].GetComponent<Renderer>().material = _colorMat[_matColor[i]];
		}
	}

	/// <summary>
	/// Halo[0] is never touched, and null entries are skipped.
	/// </summary>
	void OffHalo(){
		for (int i = 1; i < Halo.Length; i++) {
			if(Halo[i]){
				Halo[i].SetActive(false);
			}
		}
	}
}
