/*
 * Slides the instructions panel out while the credits or language panel is shown, and back in when
 * that same button is pressed again or settings is pressed.
 */
using UnityEngine;

public class InstructionsMenu : SmoothTransition
{
	bool creditsIn;
	bool languageIn;

	void OnEnable()
	{
		CreditsButton.OnButtonPressed += OnCreditsButton;
		LanguageButton.OnButtonPressed += OnLanguageButton;
		SettingsButton.OnButtonPressed += OnSettingsButton;
	}

	void OnDisable()
	{
		CreditsButton.OnButtonPressed -= OnCreditsButton;
		LanguageButton.OnButtonPressed -= OnLanguageButton;
		SettingsButton.OnButtonPressed -= OnSettingsButton;
	}

	void OnCreditsButton()
	{
		if(creditsIn)
		{
			creditsIn = false;
			TransitionIn();
		}else{
			creditsIn = true;
			// Opening credits clears the language flag, so a later language press slides the panel
			// out rather than in.
			languageIn = false;
			TransitionOut();
		}
	}

	void OnLanguageButton()
	{
		if(languageIn)
		{
			languageIn = false;
			TransitionIn();
		}else{
			languageIn = true;
			creditsIn = false;

			TransitionOut();
		}
	}

	void OnSettingsButton()
	{
		creditsIn = false;
		languageIn = false;
		
		TransitionIn();
	}

}
