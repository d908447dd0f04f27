using UnityEngine;

/// <summary>
/// Buys the selected character with hearts. It is on screen only while that character is locked.
/// </summary>
public class BuyButton : MonoBehaviour
{
    private const float yPosition = -4.9f;
    private const float offScreenPosition = -50.0f;
    private CharacterModel selectedCharacter;
    private Vector3 localPosition;

    public delegate void PurchaseAction(CharacterModel character);
    public static event PurchaseAction OnPurchaseCharacter;

    void OnEnable()
    {
        CharacterModel.OnCharacterSelected += SetCharacter;
    }
    void OnDisable()
    {
        CharacterModel.OnCharacterSelected -= SetCharacter;
    }

    /// <summary>
    /// Hidden until a character is selected.
    /// </summary>
    void Awake()
    {
        localPosition = transform.localPosition;
        localPosition.y = offScreenPosition;
        transform.localPosition = localPosition;
    }

    private void SetCharacter(CharacterModel character)
    {
        selectedCharacter = character;
        if (character.IsUnlocked)
        {
            localPosition.y = offScreenPosition;
        }
        else
        {
            localPosition.y = yPosition;
        }
        transform.localPosition = localPosition;
    }

    /// <summary>
    /// Does nothing unless a locked character is selected and the saved total covers its price.
    /// </summary>
    private void ButtonPress()
    {
        if (selectedCharacter == null || selectedCharacter.IsUnlocked || TotalHearts.Instance.TotalHeartsValue < selectedCharacter.Price)
        {
            return;
        }

        TotalHearts.Instance.PurchaseCharacter(selectedCharacter.Price);
        PlayerPrefs.SetInt(selectedCharacter.Name + " Unlocked", 1);
        SetCharacter(selectedCharacter);

        if (OnPurchaseCharacter != null)
        {
            OnPurchaseCharacter(selectedCharacter);
        }
    }
}
