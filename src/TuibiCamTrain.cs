/*
 * A train's trace camera, set up by TraceCam: it looks at tg, else tracefix, else Target, and while
 * trace is set it follows trainPos at distance.
 */
using UnityEngine;

public class TuibiCamTrain : MonoBehaviour {

	public GameObject Target;
	public GameObject tg;
	public bool trace;
	public GameObject tracefix;
	public GameObject trainPos;
	public Vector3 distance;

	void LateUpdate () {
		if (trace && trainPos) {
			transform.position = trainPos.transform.position + distance;
		}

		if (tg) {
			transform.LookAt(tg.transform);
		} else if (tracefix) {
			transform.LookAt(tracefix.transform);
		} else if (Target) {
			transform.LookAt(Target.transform);
		}
	}
}
