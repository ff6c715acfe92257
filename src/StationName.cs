/*
 * On Start, writes JapaneseName into each NamePlate's JapaneseName text. Where an EnglishName
 * child exists, it writes EnglishName there in parentheses.
 */
using UnityEngine;

public class StationName : MonoBehaviour {

	public string JapaneseName;
	public string EnglishName;

	public GameObject[] NamePlate;

	// Use this for initialization
	void Start () {
		for (int i = 0; i < NamePlate.Length; i++) {
			
			NamePlate[i].transform.Find("JapaneseName").GetComponent<TextMesh>().text = JapaneseName;
			
			if(NamePlate[i].transform.Find("EnglishName"))
				NamePlate[i].transform.Find("EnglishName").GetComponent<TextMesh>().text = "(" + EnglishName + ")";
		}
	}
}
