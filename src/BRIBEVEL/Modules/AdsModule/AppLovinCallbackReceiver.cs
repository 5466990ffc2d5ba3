/*
 * Receives AppLovin event names as strings on a GameObject that persists across scenes, maps each
 * one to an AppLovinEventId and forwards it to the static EventReceived delegate. Awake names the
 * object and registers that name with AppLovin as its ad listener. The provider subscribes to
 * EventReceived to react to the typed ids.
 */
using UnityEngine;
using System;

namespace BRIBEVEL.Modules.AdsModule
{
	public class AppLovinCallbackReceiver : MonoBehaviour
	{
		public enum AppLovinEventId
		{
			NONE,
			LOADEDINTER,
			LOADEDREWARDED,
			LOADINTERFAILED,
			LOADREWARDEDFAILED,
			DISPLAYEDINTER,
			DISPLAYEDREWARDED,
			CLICKED,
			HIDDENINTER,
			HIDDENREWARDED,
			VIDEOBEGAN,
			VIDEOSTOPPED,
			REWARDAPPROVED,
			REWARDREJECTED,
		}
		public static Action<AppLovinEventId> EventReceived;

		void Awake()
		{
			// AppLovin is given this object's name as its listener, so the name is set first;
			// DontDestroyOnLoad keeps the object across scene loads.
			name = GetType().Name;
			DontDestroyOnLoad(gameObject);

			AppLovin.SetUnityAdListener(name);
		}

		void onAppLovinEventReceived(string ev)
		{
			// Null and unrecognized strings stay NONE and are still forwarded to subscribers.
			var eventId = AppLovinEventId.NONE;
			if (ev != null)
			{
				switch (ev)
				{
				case "LOADEDINTER": eventId = AppLovinEventId.LOADEDINTER; break;
				case "LOADEDREWARDED": eventId = AppLovinEventId.LOADEDREWARDED; break;
				case "LOADINTERFAILED": eventId = AppLovinEventId.LOADINTERFAILED; break;
				case "LOADREWARDEDFAILED": eventId = AppLovinEventId.LOADREWARDEDFAILED; break;
				case "DISPLAYEDINTER": eventId = AppLovinEventId.DISPLAYEDINTER; break;
				case "DISPLAYEDREWARDED": eventId = AppLovinEventId.DISPLAYEDREWARDED; break;
				case "CLICKED": eventId = AppLovinEventId.CLICKED; break;
				case "HIDDENINTER": eventId = AppLovinEventId.HIDDENINTER; break;
				case "HIDDENREWARDED": eventId = AppLovinEventId.HIDDENREWARDED; break;
				case "VIDEOBEGAN": eventId = AppLovinEventId.VIDEOBEGAN; break;
				case "VIDEOSTOPPED": eventId = AppLovinEventId.VIDEOSTOPPED; break;
				case "REWARDAPPROVED": eventId = AppLovinEventId.REWARDAPPROVED; break;
				// Timeout, early close and the info message are all reported as REWARDREJECTED.
				case "REWARDTIMEOUT":
				case "USERCLOSEDEARLY":
				case "REWARDAPPROVEDINFO":
				case "REWARDREJECTED": eventId = AppLovinEventId.REWARDREJECTED; break;
				}
			}

			if (EventReceived != null) EventReceived(eventId);
		}

	}
}
