// Stand-in for the cross-promotion buttons of the ad service (DorteTroUtils): no store opens; the
// button says what would open and the store closes at once.
using System;
using UnityEngine;

namespace DorteTroUtils
{
	/// <summary>The promotion button that opens an app store page.</summary>
	public class FSPromoButton : MonoBehaviour
	{
		string locale;
		bool storeOpen;

		/// <summary>Raised in the Update after OpenStore, when the store has closed again.</summary>
		public event Action OnClose;

		public void SetLocale(string locale) => this.locale = locale;

		/// <summary>Prints that the store would open, in the locale set.</summary>
		public void OpenStore()
		{
			Console.WriteLine("FSPromoButton: the store would open now (locale " + (locale ?? "not set") + ")");
			storeOpen = true;
		}

		void Update()
		{
			if (!storeOpen) return;
			storeOpen = false;
			OnClose?.Invoke();
		}
	}

	/// <summary>The cross-promotion banner of the more-apps popup.</summary>
	public class CallaRio : MonoBehaviour
	{
		/// <summary>The stand-in shows no banner, so the locale is not kept.</summary>
		public void SetLocale(string locale)
		{
		}
	}
}
