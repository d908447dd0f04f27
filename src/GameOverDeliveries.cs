/*
 * Shows the final score after a localized objective label, refreshed when the game-over screen
 * opens or the language changes.
 */
using UnityEngine;

using I2.Loc;

using TMPro;

public class GameOverDeliveries : MonoBehaviour
{	
	TextMeshPro textMesh;

	string objectiveText;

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

	void Awake()
	{
		// Reads the objective name from the UserInterfaceCamera two levels up; SetText appends it
		// to the localization key.
		objectiveText = transform.parent.parent.GetComponent<UserInterfaceCamera>().ObjectiveText;
	}

	void SetText()
	{
		textMesh = GetComponent<TextMeshPro>();

		textMesh.text = ScriptLocalization.Get("Game Over Screen/" + objectiveText) + " " + CurrentScore.Instance.Score.ToString();
	}

}
