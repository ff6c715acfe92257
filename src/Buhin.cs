/*
 * Holds two inspector-set references: a train object and a camera.
 */
using UnityEngine;

public class Buhin : MonoBehaviour {

	public GameObject Train1;
	public GameObject Cam;//車両ビュー用
}
