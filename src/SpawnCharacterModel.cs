using UnityEngine;

public class SpawnCharacterModel : MonoBehaviour
{
    void Awake()
    {
        GameObject model;
        model = Instantiate(transform.parent.parent.parent.GetComponent<UserInterfaceCamera>().CharacterModel, transform.position, transform.rotation) as GameObject;
        model.transform.parent = transform;
        model.transform.localScale = Vector3.one;
        model.layer = transform.gameObject.layer;
    }    
}
