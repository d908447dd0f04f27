/*
 * Sets the height of the TextContainer on this object for the current localization language, once
 * in Awake and again on each OnLocalizeEvent while enabled. The Latin-script languages get 6.5 and
 * Russian gets 4.5. Japanese, Korean and Simplified Chinese get 4.
 */
using UnityEngine;
using TMPro;
using I2.Loc;

public class TextContainerResizer : MonoBehaviour
{
    TextContainer myTextContainer;

    void Awake ()
    {
        ResizeTextContainer();
    }

    void OnEnable ()
    {
        LocalizationManager.OnLocalizeEvent += ResizeTextContainer;
    }

    void OnDisable ()
    {
        LocalizationManager.OnLocalizeEvent -= ResizeTextContainer;
    }

    void ResizeTextContainer ()
    {
        // Awake runs this before OnEnable subscribes, so the container is fetched on the first
        // call and cached.
        if (myTextContainer == null)
            myTextContainer = GetComponent<TextContainer>();

        switch (LocalizationManager.CurrentLanguage)
        {
            case "English":
            case "French":
            case "Italian":
            case "Spanish":
            case "Vietnamese":
            case "German":
            case "Portuguese":
            case "Dutch":
                myTextContainer.height = 6.5f;
                break;
            case "Russian":
                myTextContainer.height = 4.5f;
                break;
            case "Japanese":
            case "Korean":
            case "Chinese (Simplified)":
                myTextContainer.height = 4f;
                break;
            // Unlisted languages keep the previous height.
            default:
                break;
        }
    }
}
