/*
 * Recording toggle whose label and colour follow the AllowRecording preference; pressing it
 * broadcasts a static event and then repaints from the preference.
 */
using UnityEngine;

using TMPro;

using I2.Loc;

public class RecordButton : MonoBehaviour 
{
	[SerializeField]
	TextMeshPro MyText;

	Renderer myRenderer;

	Color notRecording;
	Color recording;

	public delegate void DefaultAction();
	public static event DefaultAction OnRecordButtonPressed;

	void Awake()
	{
		// Hides its own object at once; the rest of Awake still runs, so colours and label are
		// ready when something reactivates it.
		gameObject.SetActive(false);

		myRenderer = GetComponent<Renderer>();
		
		notRecording = new Color(0.25f, 0.53f, 0.99f);
		recording = new Color(0.88f, 0, 0.34f);

		AssignButton();
	}

	void OnEnable()
	{
		LocalizationManager.OnLocalizeEvent += AssignButton;
	}

	void OnDisable()
	{
		LocalizationManager.OnLocalizeEvent -= AssignButton;
	}

	public void ButtonPress()
	{
		if(OnRecordButtonPressed != null)
		{
			OnRecordButtonPressed();
		}

		// Runs after the event, so any change listeners make to the preference shows at once.
		AssignButton();
	}

	void AssignButton()
	{
		if(myRenderer == null)
		{
			myRenderer = GetComponent<Renderer>();
		}

		// A missing key reads as 0 and gives the Record look; any other value gives the Recording
		// look.
		if(PlayerPrefs.GetInt("AllowRecording", 0) == 0)
		{
			MyText.text = ScriptLocalization.Main_Menu.Record;
			MyText.color = notRecording;
			myRenderer.material.color = notRecording;
		}else{
			MyText.text = ScriptLocalization.Main_Menu.Recording___;
			MyText.color = recording;
			myRenderer.material.color = recording;
		}
	}

	/// <summary>
	/// These four handlers set label and colours straight from their outcome; only a started
	/// recording shows the Recording look.
	/// </summary>
	void RecordingFailedToStartEvent(string error)
	{
		MyText.text = ScriptLocalization.Main_Menu.Record;
		MyText.color = notRecording;
		myRenderer.material.color = notRecording;
	}
	
	void RecordingStartedEvent()
	{
		MyText.text = ScriptLocalization.Main_Menu.Recording___;
		MyText.color = recording;
		myRenderer.material.color = recording;
	}

	void RecordingFailedToStopEvent(string error)
	{
		MyText.text = ScriptLocalization.Main_Menu.Record;
		MyText.color = notRecording;
		myRenderer.material.color = notRecording;
	}

	void RecordingStoppedEvent()
	{
		MyText.text = ScriptLocalization.Main_Menu.Record;
		
		MyText.color = notRecording;
		myRenderer.material.color = notRecording;
	}
}
