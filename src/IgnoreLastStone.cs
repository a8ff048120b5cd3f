using UnityEngine;

public class IgnoreLastStone : MonoBehaviour {
		private Collider FinalStone;
		// Use this for initialization
		void Start () {
				// Needs an object named FinalStone that has a collider.
				FinalStone = GameObject.Find("FinalStone").GetComponent<Collider>();
		}
	
		// Update is called once per frame
		void Update () {
				// The ignore is reapplied every frame.
				Physics.IgnoreCollision (this.collider, FinalStone.collider);

		}
}
