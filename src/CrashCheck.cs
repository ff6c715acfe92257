/*
 * Crashes car 1 through BreakJoint, once, when a collision's relative speed is at least 10.
 */
using UnityEngine;

public class CrashCheck : MonoBehaviour {

	public BreakJoint BreakJoint;

	private bool _crash;
	void Start () {
		_crash = false;
	
	}

	void OnCollisionEnter(Collision collision){
		if (_crash)
			return;
		if (!_crash) {
			if (collision.relativeVelocity.magnitude >= 10.0f) {
				BreakJoint.CrashTrain (1);
				_crash = true;
			}
		}
	}
}
