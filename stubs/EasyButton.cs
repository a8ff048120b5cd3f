// Stand-in for EasyTouch's EasyButton: only the static event that the dialogue scripts subscribe
// to, raised when the host touches an on-screen button by name. There is no touch device.
public class EasyButton
{
	public delegate void ButtonDownHandler (string buttonName);

	public static event ButtonDownHandler On_ButtonDown;

	internal static void Press (string buttonName) => On_ButtonDown?.Invoke(buttonName);

	internal static void Clear () => On_ButtonDown = null;
}
