/*
 * Shows the player's current distance, read as the player's z position every 0.2 s by a coroutine
 * started on the game-start event. Either energy-depletion event stops all of this component's
 * coroutines, which freezes the value. The extra-life event starts the loop again. Other
 * components read the value through the static Instance.
 */
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine;
using TMPro;
using I2.Loc;

public class CurrentDistance : MonoBehaviour
{
    GameObject player;
	TextMeshPro textMesh;
    float distance;
    public static CurrentDistance Instance;
    Coroutine distanceCalculation;

    public float Distance
    {
        get { return distance; }
    }

    void OnEnable()
    {
        Player.OnStartGame += StartGameAction;
        // Because StopAllCoroutines is subscribed directly, it ends every coroutine on this
        // component, not only the update loop.
        EnergyBar.OnCrashDepleted += StopAllCoroutines;
        EnergyBar.OnEnergyDepleted += StopAllCoroutines;
        EnergyBar.OnAnotherLife += UpdateText;
        LocalizationManager.OnLocalizeEvent += OnLocalize;
    }

    void OnDisable()
    {
        Player.OnStartGame -= StartGameAction;
        EnergyBar.OnCrashDepleted -= StopAllCoroutines;
        EnergyBar.OnEnergyDepleted -= StopAllCoroutines;
        EnergyBar.OnAnotherLife -= UpdateText;
        LocalizationManager.OnLocalizeEvent -= OnLocalize;
    }

    void Start()
    {
        Instance = this;
        distance = 0f;
        textMesh = GetComponent<TextMeshPro>();
        textMesh.text = ScriptLocalization.Game_Over_Screen.Distance_ + " 0.00m";
    }

    void OnLocalize()
    {
        if(textMesh == null)
            textMesh = GetComponent<TextMeshPro>();
        
        textMesh.text = ScriptLocalization.Game_Over_Screen.Distance_ + " " + distance.ToString("0.00") + "m";
    }

    void StartGameAction()
    {
        // The loop reads this object's position, so the start event must come before any
        // UpdateText call.
        player = GameObject.FindGameObjectWithTag("Player");
        UpdateText();
    }

    void UpdateText()
    {
        StartCoroutine(UpdateTextRoutine());
    }

    IEnumerator UpdateTextRoutine()
    {
        yield return null;
        
        while(true)
        {
            // Distance is the raw world z, so a player at z 12.5 shows 12.50m.
            distance = player.transform.position.z;
            textMesh.text = ScriptLocalization.Game_Over_Screen.Distance_ + " " + distance.ToString("0.00") + "m";
            yield return new WaitForSeconds(0.2f);
        }
    }
}
