/*
 * On a car's Front and Rear: PowerMoment gives the car a short push forward (a dash).
 */
using UnityEngine;
using System.Collections;

public class TrainController : MonoBehaviour {

	//ダッシュ
	public IEnumerator PowerMoment (int power) {
		for (float t = 0f; t < 0.5f; t += Time.deltaTime) {
			transform.parent.GetComponent<Rigidbody>().AddRelativeForce(0f, 0f, power);
			yield return null;
		}
	}
}
