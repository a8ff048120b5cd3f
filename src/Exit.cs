using UnityEngine;

/*This functions allows the developer to exit the game when the
 * excape key is pressed.
 */

public class Exit : MonoBehaviour {

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // Application.Quit only closes built players; it does nothing in the editor.
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
    }
}
