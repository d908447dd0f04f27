/*
 * Writes the localized best-score label and the stored best score into its text, refreshed when
 * the game-over screen opens or the language changes.
 */
using UnityEngine;

using I2.Loc;

using TMPro;

public class GameOverBestScore : MonoBehaviour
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

		textMesh.text = ScriptLocalization.Mode_Select_Screen.Best_Score_ + " " + BestScore.Instance.BestScoreValue;
	}
}
