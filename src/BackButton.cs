using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Leaves the shop for the saved current character's scene, reporting the load to the loading bar.
/// </summary>
public class BackButton : MonoBehaviour
{
    public delegate void LoadGameplayAction(AsyncOperation async);
    public static event LoadGameplayAction OnLoadGameplayScene;

    private void ButtonPress()
    {
        AsyncOperation sceneLoading = SceneManager.LoadSceneAsync(PlayerPrefs.GetString("CurrentCharacter", "Delivery Dude"));
        if (OnLoadGameplayScene != null)
        {
            OnLoadGameplayScene(sceneLoading);
        }
    }
}
