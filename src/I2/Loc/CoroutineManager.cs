/*
 * On first access to pInstance, creates one component on a hidden, unsaved GameObject, then
 * returns that same instance afterwards.
 */
namespace I2.Loc
{
	using UnityEngine ;

	public class CoroutineManager : MonoBehaviour
    {
		static CoroutineManager mInstance;
		public static CoroutineManager pInstance
		{
			get
			{
				if ( mInstance == null)
				{
					GameObject go = new GameObject( "GoogleTranslation") ;
					go.hideFlags |= HideFlags.HideAndDontSave;

                    mInstance = go.AddComponent<CoroutineManager>() ;
                }
				return mInstance;
			}
		}
	}
}
