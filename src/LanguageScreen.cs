/*
 * Language panel that snaps to its out position whenever enabled, slides in or out on alternate
 * language presses, and slides out when credits or settings is pressed while it is showing.
 */
using UnityEngine;

public class LanguageScreen : SmoothTransition 
{
	bool transitionIn;
	
	void OnEnable()
	{
		transitionIn = false;

		transform.localPosition = TransitionOutDestination;

		LanguageButton.OnButtonPressed += OnLanguageButton;
		CreditsButton.OnButtonPressed += OnExitButton;
		SettingsButton.OnButtonPressed += OnExitButton;
	}
	
	void OnDisable()
	{
		LanguageButton.OnButtonPressed -= OnLanguageButton;
		CreditsButton.OnButtonPressed -= OnExitButton;
		SettingsButton.OnButtonPressed -= OnExitButton;
	}

	void OnLanguageButton()
	{
		transitionIn = !transitionIn;

		if(transitionIn)
		{
			TransitionIn();
		}else{
			TransitionOut();
		}
	}

	void OnExitButton()
	{
		if(transitionIn)
		{
			transitionIn = false;
			
			TransitionOut();
		}
	}

}
