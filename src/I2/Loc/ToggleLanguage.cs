/*
 * Every three seconds, switches to the next available language, wrapping back to the first after
 * the last.
 */
using UnityEngine;

namespace I2.Loc
{
	public class ToggleLanguage : MonoBehaviour
	{
		void Start ()
		{
			Invoke("test",3);
		}
		void test ()
		{
			var all = LocalizationManager.GetAllLanguages();
			int i = all.IndexOf( LocalizationManager.CurrentLanguage );
			// An unlisted current language restarts the cycle at index 0.
			if (i<0) i = 0;
			else i=(i+1)%all.Count;
			if (i < all.Count)
				LocalizationManager.CurrentLanguage = all[i];
			Invoke("test",3);
		}
	}
}
