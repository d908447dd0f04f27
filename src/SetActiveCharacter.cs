/*
 * Marks the default character as unlocked, then moves this object along z to minus the z of the
 * child whose name matches the saved character.
 */
using UnityEngine;

public class SetActiveCharacter : MonoBehaviour
{
    private CharacterModel[] Characters;

    void Awake()
    {
        // Written on every load, so the default character is always unlocked.
        PlayerPrefs.SetInt("Delivery Dude Unlocked", 1);
        string name = PlayerPrefs.GetString("CurrentCharacter", "Delivery Dude");
        Characters = GetComponentsInChildren<CharacterModel>();
        for (int i = 0; i < Characters.Length; i++)
        {
            if (name == Characters[i].Name)
            { 
                // If no child's name matches, the position stays as it was.
                Vector3 v = new Vector3(transform.position.x, transform.position.y, -Characters[i].transform.position.z);
                transform.position = v;
            }
        }
    }
}
