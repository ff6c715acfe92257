/*
 * The relay cameras (Cams from index 1): shows one at a time as CameraCheck chooses.
 */
using UnityEngine;

public class ChukeiCam : MonoBehaviour {

	public GameObject[] Cams;

	public void ChengeCam (int camId) {
		for (int i = 1; i < Cams.Length; i++) {
			Cams[i].SetActive(i == camId);
		}
	}

	//ひとつ前のカメラ(1の前は最後)
	public int GetPreCamId (int camId) {
		return camId == 1 ? Cams.Length - 1 : camId - 1;
	}
}
