/*
 * Opens a fixed web page in the system browser when pressed.
 */
using UnityEngine;

public class CyroLor : MonoBehaviour 
{
	void ButtonPress()
	{
		Application.OpenURL("https://www.instagram.com/example_artist/");
	}
}
