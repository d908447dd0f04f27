/*
 * On an OnClick message, makes Language current when LocalizationManager reports having it.
 */
using UnityEngine;

namespace I2.Loc
{
	public class dfSetLanguage : MonoBehaviour
	{
		public string Language;
		
		void OnClick()
		{
			if (LocalizationManager.HasLanguage(Language, true, true))
				LocalizationManager.CurrentLanguage = Language;
		}
	}
}
