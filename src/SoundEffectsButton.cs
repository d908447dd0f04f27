/*
 * Sound-effects toggle that reads its state from PlayerPrefs, shows it by swapping materials,
 * saves each change and broadcasts the new state.
 */
using UnityEngine;

using TMPro;

public class SoundEffectsButton : MonoBehaviour 
{
	public delegate void PressedAction(bool isOn);
	public static event PressedAction OnSoundButtonPressed;
	[SerializeField]
	Material SoundEffectsOn;
	[SerializeField]
	Material SoundEffectsOff;
	
	bool isActive;

	MeshRenderer myMeshRenderer;

	void Awake()
	{
		myMeshRenderer = GetComponent<MeshRenderer>();

		// Volume is reset to full at each Awake whatever the stored setting; the setting is not
		// applied here.
		AudioListener.volume = 1;

		isActive = PlayerPrefs.GetInt("SoundEffects", 1) == 1;

		if(isActive)
		{
			myMeshRenderer.material = SoundEffectsOn;
		}else{
			myMeshRenderer.material = SoundEffectsOff;
		}
	}

	public void ButtonPress()
	{
		if(isActive)
		{
			isActive = false;

			myMeshRenderer.material = SoundEffectsOff;
			PlayerPrefs.SetInt("SoundEffects", 0);
		}else{
			isActive = true;

			myMeshRenderer.material = SoundEffectsOn;
			PlayerPrefs.SetInt("SoundEffects", 1);
		}

		if(OnSoundButtonPressed!=null)
		{
			OnSoundButtonPressed(isActive);
		}
	}
}
