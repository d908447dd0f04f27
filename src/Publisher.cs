/*
 * Opens a fixed web page in the system browser when pressed.
 */
using UnityEngine;

public class Publisher : MonoBehaviour 
{
	void ButtonPress()
	{
		Application.OpenURL("http://publisher.example/");
	}
}
