/*
 * DispOff hides this object's parent one second later through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class ActiveOff : MonoBehaviour {

	public void DispOff()
	{
		StartCoroutine("ActOff");
	}


	IEnumerator ActOff()
	{
		yield return new WaitForSeconds(1f);
		transform.parent.gameObject.SetActive(false);
	}
}
