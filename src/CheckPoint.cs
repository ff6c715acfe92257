/*
 * Tracks which checkpoints, numbered 1 to Count, have been hit. Each hit plays SE1, and once all
 * are hit it plays SE2 and swaps both object pairs from the states Start gave them.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour {

	public bool[] PointCount;
	public int Count;
	public AudioClip SE1;
	public AudioClip SE2;
	public GameObject EventChenge1;
	public GameObject EventChenge2;
	public GameObject Event2Chenge1;
	public GameObject Event2Chenge2;


	// Use this for initialization
	void Start () {
		EventChenge1.SetActive(true);
		EventChenge2.SetActive(false);
		Event2Chenge1.SetActive(true);
		Event2Chenge2.SetActive(false);
		for (int i=1; i<Count; i++){
			PointCount[i] = false;
		}

	}

	public void CheckStart(int Id){
		if (SE1 != null) {
			GetComponent<AudioSource>().PlayOneShot(SE1);
		}
		PointCount[Id] = true;

		CountStart();

	}

	void CountStart(){
		int CheckCount = 0;

		// Ids run from 1 to Count and index 0 is skipped, so PointCount needs at least Count + 1
		// entries.
		for(int i=1; i<=Count; i++){
			if(PointCount[i] == true){
				CheckCount++;
			}
		}

		if(CheckCount >= Count){
			if (SE2 != null) {
				GetComponent<AudioSource>().PlayOneShot(SE2);
			}
			EventChenge1.SetActive(false);
			EventChenge2.SetActive(true);
			Event2Chenge1.SetActive(false);
			Event2Chenge2.SetActive(true);
		}

	}
}
