/*
 * Sets LocalizationManager's current language to _Language when ApplyLanguage or ButtonPress runs,
 * and leaves it unchanged if HasLanguage rejects that name.
 */
using UnityEngine;

namespace I2.Loc
{
	[AddComponentMenu("I2/Localization/SetLanguage")]
	public class SetLanguage : MonoBehaviour {
		public string _Language;

		void ButtonPress () { ApplyLanguage(); }

		public void ApplyLanguage()
		{
			if (LocalizationManager.HasLanguage(_Language, true, true))
				LocalizationManager.CurrentLanguage = _Language;
		}
	}
}
