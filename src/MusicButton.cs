/*
 * Music toggle that loads its state from PlayerPrefs, shows it with a colour and localized label,
 * saves each change and broadcasts the new state.
 */
using UnityEngine;

using I2.Loc;
using TMPro;

public class MusicButton : MonoBehaviour
{
	public delegate void PressedAction(bool isOn);
	public static event PressedAction OnMusicButtonPressed;

	bool isActive;

	MeshRenderer myMeshRenderer;
	[SerializeField]
	TextMeshPro Label;
	Color OnColor;
	Color OffColor;

	void OnEnable()
	{
		LocalizationManager.OnLocalizeEvent += UpdateText;
	}

	void OnDisable()
	{
		LocalizationManager.OnLocalizeEvent -= UpdateText;
	}

	void Awake()
	{
		myMeshRenderer = GetComponent<MeshRenderer>();

		// A missing key defaults to 1, so music counts as on until first turned off.
		isActive = PlayerPrefs.GetInt("IsMusicOn", 1)==1;

		// OnColor is the material's colour at Awake, read before UpdateText may repaint it grey.
		OnColor = myMeshRenderer.material.color;
		OffColor = new Color(0.25f, 0.25f, 0.25f);

		UpdateText();
	}

	void UpdateText()
	{
		// Fetches the renderer if not cached yet, since the localize event can call this outside
		// Awake.
		if(myMeshRenderer == null)
		{
			myMeshRenderer = GetComponent<MeshRenderer>();
		}

		if(isActive)
		{
			myMeshRenderer.material.color = OnColor;
			Label.color = OnColor;
			Label.text = ScriptLocalization.Settings_Menu.Music_On;
		}else{
			myMeshRenderer.material.color = OffColor;
			Label.color = OffColor;
			Label.text = ScriptLocalization.Settings_Menu.Music_Off;
		}
	}

	public void ButtonPress()
	{
		if(isActive)
		{
			isActive = false;
			myMeshRenderer.material.color = OffColor;
			PlayerPrefs.SetInt("IsMusicOn", 0);
			Label.color = OffColor;
			Label.text = ScriptLocalization.Settings_Menu.Music_Off;
		}else{
			isActive = true;
			myMeshRenderer.material.color = OnColor;
			PlayerPrefs.SetInt("IsMusicOn", 1);
			Label.color = OnColor;
			Label.text = ScriptLocalization.Settings_Menu.Music_On;
		}

		if(OnMusicButtonPressed!=null)
		{
			OnMusicButtonPressed(isActive);
		}
	}
}
