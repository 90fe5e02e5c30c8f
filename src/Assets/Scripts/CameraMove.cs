/*
 * Keeps the camera at a fixed offset from the rope and moves two background pieces by 0.9 of the
 * camera's motion. Whichever piece falls behind is moved ahead of the other.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {
	private Transform rope;

	public Transform poz1;
	public Transform poz2;
	private bool bPoz1Ispred;
	private Vector3 prevPosCam;
	private Vector3 deltaPom;
	private float korak = 21.48f;
	private float brzinaPoz = 0.9f;

	void Start() {
		rope = GameObject.Find ("rope").transform;
		transform.position = new Vector3 (rope.position.x + 3.5f, 0, -10);
		prevPosCam = transform.position;
	}

	void LateUpdate () {
		transform.position = new Vector3 (rope.position.x + 3.5f, 0, -10);

		deltaPom = brzinaPoz * (transform.position - prevPosCam);

		poz1.position += deltaPom;
		poz2.position += deltaPom;

		prevPosCam = transform.position;

		if (transform.position.x + 1.5f > poz1.position.x) {
			if (transform.position.x + 1.5f > poz2.position.x) {

				// Once the camera passes both pieces, the rear one jumps korak ahead of the other.
				// The flag starts false, so poz1 moves first; with poz2 at 28, poz1 goes to 49.48.
				if (bPoz1Ispred) poz2.position = poz1.position + new Vector3 (korak, 0, 0);
				else poz1.position = poz2.position + new Vector3 (korak, 0, 0);
				bPoz1Ispred = !bPoz1Ispred;
			}
		}
			
	}


}
