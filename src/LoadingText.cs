/*
 * Animates a localised loading label by cycling through zero to three trailing dots, updating
 * every 0.3 seconds from Awake on.
 */
using UnityEngine;

using TMPro;

public class LoadingText : MonoBehaviour
{
    private TextMeshPro myTextMesh;
    private int elipses;
    private string loading;

    void Awake()
    {
        myTextMesh = GetComponent<TextMeshPro>();
        elipses = 0;

        InvokeRepeating("UpdateText", 0.0f, 0.3f);
    }

    void UpdateText()
    {
        // Counts 1, 2, 3, 0 and round again, so the first call shows one dot and a full cycle
        // takes 1.2 seconds.
        elipses += 1;

        if (elipses > 3)
        {
            elipses = 0;
        }

		switch (elipses) 
		{
		    case 0:
				myTextMesh.text = I2.Loc.ScriptLocalization.Mode_Select_Screen.Loading;
			    break;
		    case 1:
				myTextMesh.text = I2.Loc.ScriptLocalization.Mode_Select_Screen.Loading + ".";
			    break;
            case 2:
				myTextMesh.text = I2.Loc.ScriptLocalization.Mode_Select_Screen.Loading + "..";
                break;
		    case 3:
				myTextMesh.text = I2.Loc.ScriptLocalization.Mode_Select_Screen.Loading + "...";
                break;
		}		
    }
}
