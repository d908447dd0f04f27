/*
 * Opens a fixed web page in the system browser when pressed.
 */
using UnityEngine;

public class DravoVex : MonoBehaviour 
{
	void ButtonPress()
	{
		Application.OpenURL("https://musician.example/");
	}
}
