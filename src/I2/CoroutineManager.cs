/*
 * Lets static code start coroutines. On the first Start call it creates one hidden GameObject
 * carrying this component, and every coroutine then runs on that object.
 */
namespace I2
{
	using UnityEngine ;
	using System.Collections;

	public class CoroutineManager : MonoBehaviour
    {
		static CoroutineManager mInstance;
		public static Coroutine Start( IEnumerator coroutine)
		{
			if ( mInstance == null)
			{
				GameObject go = new GameObject( "_Coroutiner") ;
				go.hideFlags |= HideFlags.HideAndDontSave;
				
				mInstance = go.AddComponent<CoroutineManager>() ;
				// DontDestroyOnLoad is only called in play mode.
				if (Application.isPlaying)
					DontDestroyOnLoad( go );
			}
			return mInstance.StartCoroutine( coroutine );
		}
	}
}
