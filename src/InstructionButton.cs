/*
 * Raises the static OnInstructionButton event when pressed, skipping the call when nothing is
 * subscribed.
 */
using UnityEngine;

public class InstructionButton : MonoBehaviour 
{
	public delegate void DefaultAction();
	public static event DefaultAction OnInstructionButton;

	void ButtonPress()
	{
		if(OnInstructionButton!=null)
		{
			OnInstructionButton();
		}
	}
}
