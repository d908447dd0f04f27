/*
 * Gives child objects the development level of the street block generator on its parent, read live
 * through the Development property. The parent must carry that generator by Awake.
 */
using UnityEngine;

public class StreetBlock : MonoBehaviour
{
    private float development;
    private StreetBlockGenerator parentStreetBlockGenerator;
    
    public float Development
    {
        get
        {
            return parentStreetBlockGenerator.Development;
        }
    }

    [SerializeField]
    private GameObject StreetLeft;

    [SerializeField]
    private GameObject StreetRight;

    public void Awake()
    {
        parentStreetBlockGenerator = transform.parent.GetComponent<StreetBlockGenerator>();
    }
}
