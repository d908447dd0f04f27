/*
 * Shows the localized best-distance label with the stored best distance to two decimals and an m
 * suffix, refreshed when the game-over screen opens or the language changes.
 */
using UnityEngine;

using I2.Loc;

using TMPro;

public class GameOverBestDistance : MonoBehaviour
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

		textMesh.text = ScriptLocalization.Game_Over_Screen.Best_Distance_ + " " + BestDistanceTravelled.Instance.BestDistance.ToString("0.00") + "m";
	}	
}
