/*
 * Broadcasts a static event, shared by all instances, each time this button is pressed.
 */
using UnityEngine;

public class CreditsButton : MonoBehaviour
{
	public delegate void DefaultAction();
	public static event DefaultAction OnButtonPressed;

	void ButtonPress()
	{
		if(OnButtonPressed != null)
		{
			OnButtonPressed();
		}
	}
}
