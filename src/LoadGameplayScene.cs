/*
 * Tracks which character is selected or bought and loads that character's scene when the button is
 * pressed. Picking a locked character moves the button off screen, and picking an unlocked one
 * brings it back and sets the scene name to the character's name. ButtonPress saves that choice,
 * starts an async load and hands the operation to listeners such as LoadingBar.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadGameplayScene : MonoBehaviour
{
    private string sceneName = "Delivery Dude";
    private const float yPosition = -4.9f;
    private const float offScreenPosition = -50.0f;
    private AsyncOperation sceneLoading;
    /// <summary>
    /// Only y is ever written, and x and z stay 0, so the first SetScene also sets the button's
    /// local x and z to 0.
    /// </summary>
    private Vector3 localPosition;

    void OnEnable()
    {
        CharacterModel.OnCharacterSelected += SetScene;
        BuyButton.OnPurchaseCharacter += SetScene;
    }
    void OnDisable()
    {
        CharacterModel.OnCharacterSelected -= SetScene;
        BuyButton.OnPurchaseCharacter -= SetScene;
    }

    private void SetScene(CharacterModel character)
    {
        if (!character.IsUnlocked)
        {
            localPosition.y = offScreenPosition;
            transform.localPosition = localPosition;
            return;
        }

        localPosition.y = yPosition;
        transform.localPosition = localPosition;
        sceneName = character.Name;
    }

    public delegate void LoadGameplayAction(AsyncOperation async);
    public static event LoadGameplayAction OnLoadGameplayScene;
    private void ButtonPress()
    {
        // Saved under the key that SetActiveCharacter reads on a later load to move to the chosen
        // character.
        PlayerPrefs.SetString("CurrentCharacter", sceneName);
        sceneLoading = SceneManager.LoadSceneAsync(sceneName);
        if (OnLoadGameplayScene != null)
        {
            OnLoadGameplayScene(sceneLoading);
        }
    }
}
