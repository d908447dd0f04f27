/*
 * On Start, sends its serialized shopping music clip to any subscribed listener.
 */
using UnityEngine;

public class LoadShoppingMusic : MonoBehaviour
{
    [SerializeField]
    private AudioClip ShoppingMusic;

    public delegate void AssignMusicAction(AudioClip music);
    public static event AssignMusicAction OnAssignShoppingMusic;

    void Start()
    {
        if(OnAssignShoppingMusic != null)
        {
            OnAssignShoppingMusic(ShoppingMusic);
        }        
    }
}
