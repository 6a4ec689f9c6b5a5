/*
 * A settings window that shows its reset button only when the debug config's debugMode is on, and
 * opens three URLs by key through gm.urls.
 */
using UnityEngine;

namespace BigFruits
{
	public class SettingsWindow : Window 
	{
        public GameObject resetButton;

        void Start()
        {
            resetButton.SetActive(AutoSerializedAsset<ConfigDebug>.Asset.debugMode);
        }
        
        private void OpenStoneHangeUrl()
        {
            gm.urls.OpenUrl("stonehenge");
        }
        private void OpenHelpUrl()
        {
            gm.urls.OpenUrl("help");
        }
        private void OpenRateUsUrl()
        {
            gm.urls.OpenUrl("rate");
        }
	}
}
