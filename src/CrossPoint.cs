/*
 * Any trigger shows Kugiri[Id] and hides Kugiri[3 - Id], so Id 1 hides 2.
 */
using UnityEngine;

public class CrossPoint : MonoBehaviour {

	public int Id;
	public GameObject[] Kugiri;

	
	void OnTriggerEnter(Collider other){
		Kugiri [Id].SetActive (true);
		Kugiri [3 - Id].SetActive (false);
	}
}
