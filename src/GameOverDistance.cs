/*
 * Shows the localized distance label with this run's distance to two decimals and an m suffix,
 * refreshed when the game-over screen opens or the language changes.
 */
using UnityEngine;

using I2.Loc;

using TMPro;

public class GameOverDistance : MonoBehaviour 
{
	TextMeshPro textMesh;
	
	void OnEnable()
	{	
		UserInterfaceCamera.OnActivateGameOverScreen += SetText;
		LocalizationManager.OnLocalizeEvent += SetText;
	}
	
	void OnDisable()
	{
		UserInterfaceCamera.OnActivateGameOverScreen -= SetText;
		LocalizationManager.OnLocalizeEvent -= SetText;
	}

	void SetText()
	{
		textMesh = GetComponent<TextMeshPro>();

		textMesh.text = ScriptLocalization.Game_Over_Screen.Distance_ + " " + CurrentDistance.Instance.Distance.ToString("0.00") + "m";
	}

}
