/*
 * Waits 0.2 seconds after a press, then reloads the active scene by build index, replacing every
 * loaded scene.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;

public class RestartButton : MonoBehaviour 
{	
	void OnEnable()
	{
		
	}
	
	void OnDisable()
	{
		
	}
	
	void Start()
	{
		
	}
	
	void ButtonPress()
	{
		StartCoroutine(RestartGameplay());
	}
	
	IEnumerator RestartGameplay()
	{
		yield return new WaitForSeconds(0.2f);

		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex, LoadSceneMode.Single);
	}

}
