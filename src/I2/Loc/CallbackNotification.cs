using UnityEngine;

namespace I2.Loc
{
	public class CallbackNotification : MonoBehaviour
	{
		public void OnModifyLocalization()
		{
			// If there is no translation, there is nothing to substitute, and Replace is never
			// called on null.
			if ( string.IsNullOrEmpty(Localize.MainTranslation) )
				return;
			
			//Get the Term that your Color codes are using, and use it
			string playerCollorCode = LocalizationManager.GetTermTranslation("Color/Red");
			// Every occurrence of the placeholder is replaced.
			Localize.MainTranslation = Localize.MainTranslation.Replace( "{PLAYER_COLOR}" , playerCollorCode);
		}
	}
}
