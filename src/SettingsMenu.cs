/*
 * Settings panel that snaps to its out position whenever enabled and slides in or out on alternate
 * settings presses.
 */
using UnityEngine;

public class SettingsMenu : SmoothTransition
{
	bool transitionIn;
	
	void OnEnable()
	{
		transitionIn = false;

		transform.localPosition = TransitionOutDestination;

		SettingsButton.OnButtonPressed += OnSettingsButton;
	}
	
	void OnDisable()
	{
		SettingsButton.OnButtonPressed -= OnSettingsButton;
	}
	
	void OnSettingsButton()
	{
		transitionIn = !transitionIn;
		
		if(transitionIn)
		{
			TransitionIn();
		}else{
			TransitionOut();
		}
	}
}
