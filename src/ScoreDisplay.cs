/*
 * Shows the current score each time a good is delivered, and moves itself to layer 5 when the
 * game-over screen opens.
 */
using UnityEngine;

using TMPro;

public class ScoreDisplay : MonoBehaviour 
{	
	public static ScoreDisplay Instance;
	
	TextMeshPro myTextMesh;

	void Awake()
	{
		Instance = this;

		myTextMesh = GetComponent<TextMeshPro>();
	}

	void OnEnable()
	{
		Player.OnDeliveredGood += UpdateScore;
		UserInterfaceCamera.OnActivateGameOverScreen += ChangeLayer;
	}
	
	void OnDisable()
	{
		Player.OnDeliveredGood -= UpdateScore;
		UserInterfaceCamera.OnActivateGameOverScreen -= ChangeLayer;
	}

	void ChangeLayer()
	{
		gameObject.layer=5;
	}

	/// <summary>
	/// The position is ignored; the text comes from CurrentScore.
	/// </summary>
	void UpdateScore(Vector3 position)
	{
		myTextMesh.text = CurrentScore.Instance.Score.ToString();
	}

}
