using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;

public class ShoppingButton : MonoBehaviour
{
    public delegate void DefaultAction();
    public static event DefaultAction OnLoadShoppingMenu;

    private void ButtonPress()
    {
        StartCoroutine(LoadShoppingScreen());
    }

    IEnumerator LoadShoppingScreen()
    {
        // Listeners are told before the delay so they can start moving at once.
        if (OnLoadShoppingMenu != null)
        {
            OnLoadShoppingMenu();
        }
        // this pause for a short time to prevent the screen position from popping between station positions.
        yield return new WaitForSeconds(0.2f);
        // The coroutine stops if this object is disabled during the wait, and then the scene never
        // loads.
        SceneManager.LoadScene("ModeSelectScreen");       
    }
}
