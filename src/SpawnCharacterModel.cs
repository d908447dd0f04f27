/*
 * Clones the CharacterModel held by the UserInterfaceCamera three parents up, puts the copy under
 * this object at unit scale, and sets it to this object's layer.
 */
using UnityEngine;

public class SpawnCharacterModel : MonoBehaviour
{
    void Awake()
    {
        GameObject model = Instantiate(transform.parent.parent.parent.GetComponent<UserInterfaceCamera>().CharacterModel, transform.position, transform.rotation);
        model.transform.parent = transform;
        model.transform.localScale = Vector3.one;
        model.layer = gameObject.layer;
    }    
}
