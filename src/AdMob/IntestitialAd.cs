using UnityEngine;
using AdMob;

namespace AdMob
{
	public class IntestitialAd : MonoSingletonPersistent<IntestitialAd> {
		
		public static void Show()
		{
			Instance._show();
		}	
		
		void _show()
		{
			#if UNITY_ANDROID && !UNITY_EDITOR
			AndroidJavaObject j = new AndroidJavaObject("com.galdalin.android.google.admob.AdMobBanner");
			j.CallStatic("showAdmobIntestitialAd");
			#endif
			
		}
	}
}
