/*
 * Main menu panel that starts shown, slides out on one settings press and back in on the next.
 */
using UnityEngine;

public class MainMenu : SmoothTransition
{
	bool transitionIn = true;

	void OnEnable()
	{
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
