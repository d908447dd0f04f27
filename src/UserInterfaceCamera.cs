using UnityEngine;
using System.Collections;

/// <summary>
/// Game-over screen trigger of a gameplay scene. It also holds the scene's game-over objective
/// label and the character model shown by SpawnCharacterModel.
/// </summary>
public class UserInterfaceCamera : MonoBehaviour
{
	public delegate void DefaultAction();
	public static event DefaultAction OnActivateGameOverScreen;

	/// <summary>
	/// Suffix of the "Game Over Screen/..." term that labels the delivery count; set per scene.
	/// </summary>
	public string ObjectiveText;

	public GameObject CharacterModel;

	/// <summary>
	/// Scaled seconds from running out to the game-over screen. The car rolls out at 10 units/s²,
	/// so the fastest player (Crazy Cyclist, 18) needs 1.8 s to stop; a tank it catches on the way
	/// still gives another life.
	/// </summary>
	[SerializeField]
	float gameOverDelay = 2f;

	bool isGameOver;

	void OnEnable()
	{
		EnergyBar.OnEnergyDepleted += RunEnded;
		EnergyBar.OnCrashDepleted += RunEnded;
		EnergyBar.OnAnotherLife += AnotherLife;
	}

	void OnDisable()
	{
		EnergyBar.OnEnergyDepleted -= RunEnded;
		EnergyBar.OnCrashDepleted -= RunEnded;
		EnergyBar.OnAnotherLife -= AnotherLife;
	}

	void RunEnded()
	{
		StopAllCoroutines();
		StartCoroutine(ActivateGameOverScreen());
	}

	void AnotherLife()
	{
		StopAllCoroutines();
	}

	IEnumerator ActivateGameOverScreen()
	{
		yield return new WaitForSeconds(gameOverDelay);

		// Listeners such as TotalHearts add the run's totals, so the event is raised only once.
		if(isGameOver)
		{
			yield break;
		}
		isGameOver = true;

		if(OnActivateGameOverScreen != null)
		{
			OnActivateGameOverScreen();
		}
	}
}
