/*
 * Credits panel that snaps to its out position whenever enabled, slides in or out on alternate
 * credits presses, and slides out when the language or settings button is pressed while it is
 * showing.
 */
using UnityEngine;

public class CreditsScreen : SmoothTransition
{
	bool transitionIn;

	void OnEnable()
	{
		transitionIn = false;

		transform.localPosition = TransitionOutDestination;

		CreditsButton.OnButtonPressed += OnCreditsButton;
		LanguageButton.OnButtonPressed += OnExitButton;
		SettingsButton.OnButtonPressed += OnExitButton;
	}

	void OnDisable()
	{
		CreditsButton.OnButtonPressed -= OnCreditsButton;
		LanguageButton.OnButtonPressed -= OnExitButton;
		SettingsButton.OnButtonPressed -= OnExitButton;
	}

	void OnCreditsButton()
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
