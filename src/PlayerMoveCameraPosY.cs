using UnityEngine;

/// <summary>
/// Sits on the Player. It tells CameraFollowPlayer whether the camera must rise or sink to stay 4.2
/// units over the player; the camera keeps its own limits.
/// </summary>
public class PlayerMoveCameraPosY : MonoBehaviour {

	public bool camUp ()
	{
		return transform.position.y + 4.2f > Camera.main.transform.position.y;
	}

	public bool camDown ()
	{
		return transform.position.y + 4.2f < Camera.main.transform.position.y;
	}
}
