/*
 * On start, sets this object's Rigidbody center of mass to MassShift, in the body's local space.
 */
using UnityEngine;

/// <summary>
/// 重心位置変更
/// </summary>
public class RigidMass : MonoBehaviour {

	//重心の変更位置
	public Vector3 MassShift; 
	
//-------------------------------------------------------------
//重心移動
	void Start () {
		GetComponent<Rigidbody>().centerOfMass = MassShift;
	}
}
