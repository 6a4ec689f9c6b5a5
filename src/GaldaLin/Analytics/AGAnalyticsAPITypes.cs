/*
 * Lists analytics API types, with NONE as the zero default.
 */
using UnityEngine;

namespace GaldaLin.Analytics
{
    public enum AGAnalyticsAPITypes 
    {
	    NONE,
	    GameAnalytics,
		Flurry
    }
}
