/*
 * Launches the worm once at Start toward the player's side, then weakens its hinge joint the first
 * time the shared wormLife drops to zero.
 */
using UnityEngine;

public class WormBehaviour : MonoBehaviour
{
		private Transform Target;
		private Vector3 dir;
		private bool breakHingeJoint;
		public float wormLaunchForce =1;
		// Use this for initialization
		void Start ()
		{
				Target = GameObject.Find ("Player").GetComponent<Transform> ();
				breakHingeJoint = false;

				if (transform.position.x < Target.position.x) {
						// Aims 70 degrees above horizontal: (0.34, 0.94, 0) to the right, or
						// (-0.34, 0.94, 0) to the left.
						dir = Quaternion.AngleAxis (70, Vector3.forward) * Vector3.right;
				} else if (transform.position.x >= Target.position.x) {
						dir = Quaternion.AngleAxis (70, Vector3.back) * Vector3.left;
				}

				rigidbody.AddForce (dir * wormLaunchForce);
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (WormWater.wormLife <= 0 && !breakHingeJoint) {
						// With a breakForce of 0.1, almost any load breaks the joint; the flag
						// keeps this to one assignment.
						hingeJoint.breakForce = .1F;
						breakHingeJoint = true;
				}
		}
}
