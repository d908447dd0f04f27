/*
 * Keeps the font of the TextMeshPro component on this object matched to the current localization
 * language. It sets the font once in Awake and again on each LocalizationManager.OnLocalizeEvent
 * while the component is enabled. The Latin-script languages share one font asset. Russian,
 * Japanese, Korean and Simplified Chinese each get their own asset.
 */
using I2.Loc;
using TMPro;
using UnityEngine;

public class FontSelector : MonoBehaviour
{
    TextMeshPro myTextMeshPro;

    [SerializeField]
    private TMP_FontAsset DamniGoGoFont;
    [SerializeField]
    private TMP_FontAsset RussianFont;
    [SerializeField]
    private TMP_FontAsset JapaneseFont;
    [SerializeField]
    private TMP_FontAsset KoreanFont;
    [SerializeField]
    private TMP_FontAsset ChineseFont;

    void Awake ()
    {
        UpdateFont();
    }

    void OnEnable ()
    {
        LocalizationManager.OnLocalizeEvent += UpdateFont;
    }

    void OnDisable ()
    {
        LocalizationManager.OnLocalizeEvent -= UpdateFont;
    }

    /// <summary>
    /// Awake calls this before OnEnable subscribes, so the component is fetched on the first call
    /// and cached for later event calls.
    /// </summary>
    void UpdateFont ()
    {
        if (myTextMeshPro == null)
            myTextMeshPro = GetComponent<TextMeshPro>();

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
                myTextMeshPro.font = DamniGoGoFont;
                break;
            case "Russian":
                myTextMeshPro.font = RussianFont;
                break;
            case "Japanese":
                myTextMeshPro.font = JapaneseFont;
                break;
            case "Korean":
                myTextMeshPro.font = KoreanFont;
                break;
            case "Chinese (Simplified)":
                myTextMeshPro.font = ChineseFont;
                break;
            // Any language not listed, including one added later, keeps whatever font was assigned
            // last.
            default:
                break;
        }
    }
}
