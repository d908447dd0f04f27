using UnityEngine;

/// <summary>
/// A character on the shop carousel. A tap selects it, and the saved current character selects
/// itself when the shop opens.
/// </summary>
public class CharacterModel : MonoBehaviour
{
    public delegate void SelectedAction(CharacterModel character);
    public static event SelectedAction OnCharacterSelected;

    /// <summary>
    /// The character's scene name, also used in its "Unlocked" key and its leaderboard.
    /// </summary>
    [SerializeField]
    private string characterName;
    [SerializeField]
    private int price;

    public string Name
    {
        get { return characterName; }
    }

    public int Price
    {
        get { return price; }
    }

    public bool IsUnlocked
    {
        get { return PlayerPrefs.GetInt(characterName + " Unlocked", 0) == 1; }
    }

    /// <summary>
    /// Start rather than Awake, so the shop buttons have subscribed in OnEnable.
    /// </summary>
    void Start()
    {
        if (PlayerPrefs.GetString("CurrentCharacter", "Delivery Dude") == characterName)
        {
            Select();
        }
    }

    private void ButtonPress()
    {
        Select();
    }

    private void Select()
    {
        if (OnCharacterSelected != null)
        {
            OnCharacterSelected(this);
        }
    }
}
