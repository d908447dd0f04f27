/*
 * On a replay request or an instruction-button press, raises OnTransitionIn and then hands the
 * serialized gameplay music clip to OnAssignGameplayMusic listeners.
 */
using UnityEngine;

public class StartGame : MonoBehaviour
{
	public delegate void DefaultAction();
	public static event DefaultAction OnTransitionIn;

	public delegate void AssignMusicAction(AudioClip music);
	public static event AssignMusicAction OnAssignGameplayMusic;

	[SerializeField]
	AudioClip GameplayMusic;
	
	void OnEnable()
	{
		PreviousSceneManager.OnReplayLevel += ButtonPress;
		InstructionButton.OnInstructionButton += ButtonPress;
	}
	
	void OnDisable()
	{
		PreviousSceneManager.OnReplayLevel -= ButtonPress;
		InstructionButton.OnInstructionButton -= ButtonPress;
	}

	void ButtonPress()
	{
		// Transition listeners run before music listeners.
		if(OnTransitionIn!=null)
		{
			OnTransitionIn();
		}

		if(OnAssignGameplayMusic!=null)
		{
			OnAssignGameplayMusic(GameplayMusic);
		}
	}

}
