/*
 * Downloads a JSON config once per app run and uses it to decide whether, and which, page to open
 * in an in-app browser, switching screen orientation around it. Awake keeps one persistent
 * instance, and Start calls Init. Init hooks the browser bridge events and starts a coroutine that
 * fills the static data object. OpenBrowser opens the page only after setup and download have
 * finished, the show flag is set and the URL is non-empty. Otherwise it starts whichever step is
 * still missing and returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Events;

public class PromoSDK : MonoBehaviour
{
    private static PromoSDK I;
    [SerializeField]
    private ScreenOrientation GameOrientation = ScreenOrientation.LandscapeLeft;
    public static bool IsOneShot = false;

    string JSON_URL;
	bool isInit;

	Platform platform;
	/// <summary>
	/// Static, so the received config stays shared across scene loads and through the static
	/// properties.
	/// </summary>
	static PromoSDKData data = new PromoSDKData();

	class PromoSDKData
	{
		public bool needShowPage;
		public bool portraitOrientation;
		public string PAGE_URL;
		public bool jsonReceived;

		JSONNode jsonArray;

		public PromoSDKData() {}

		/// <summary>
		/// Empty or unparsable text leaves every field unchanged and jsonReceived false, so a later
		/// GetJson call downloads again. After reading, the parsed tree is dropped.
		/// </summary>
		public void Init(string Text, Platform platform)
		{
			if (string.IsNullOrEmpty(Text))
				return;
			
			if (!InitJson(Text))
				return;

			switch (platform) {
			case Platform.ANDROID:
				InitParameters ("needShowPage", "portrait", "urlAndroid");
				break;

			case Platform.IOS:
				InitParameters ("needShowPageiOS", "portrait", "urliOS");
				break;
			}

			jsonReceived = true;
			jsonArray = null;
		}

		bool InitJson(string text)
		{
			try {
				jsonArray = JSON.Parse(text);
			}
			catch (Exception) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Looks up the key passed in outIn. Only when it maps to a non-empty value does outIn
		/// become that value, so the caller's key variable then holds the text to convert.
		/// </summary>
		bool CheckJsonValue(ref string outIn)
		{
			JSONNode data = jsonArray[outIn];
			bool found = (data != null) && !String.IsNullOrEmpty(data.Value);
			
			if (found)
				outIn = data.Value;
			
			return found;
		}

		void InitParameters(string needShowStr, string portraitStr, string urlStr)
		{
			if (jsonArray == null) {
				Debug.LogError(this.GetType() + " error: jsonArray is null");
				return;
			}

			// A key that is absent leaves its field at the previous value (false or null on the
			// first read).
			if (CheckJsonValue(ref needShowStr))
				needShowPage = Convert.ToBoolean(needShowStr);

			if (CheckJsonValue(ref portraitStr))
				portraitOrientation = Convert.ToBoolean(portraitStr);

			if (CheckJsonValue(ref urlStr))
				PAGE_URL = Convert.ToString(urlStr);
		}
	}

	enum Platform { ANDROID = 1, IOS = 2 };


	void Awake()
	{
		// A later duplicate destroys only this component; its GameObject stays.
		if (I != null) {
			Destroy (this);
			return;
		}

		I = this;
		DontDestroyOnLoad (gameObject);
	}
	
	void Start ()
	{
		Init ();
	}

	void OnApplicationFocus(bool focus)
	{
		if (focus)
			ChangeOrientationForGame ();
	}

	void InitJsonUrl()
	{
		string bundle_id = Application.identifier;

		// Appending the current UTC file time as v makes each request URL differ.
		JSON_URL = "https://promo-config.example/_sdk/json/" + bundle_id + ".json?v="
		    + DateTime.UtcNow.ToFileTimeUtc ();
	}

	void Init()
	{
		if (isInit)
			return;
		
		InitPlatform ();
		InitJsonUrl ();

		// Init needs an InAppBrowserBridge present in a loaded scene.
		InAppBrowserBridge bridge = FindObjectOfType<InAppBrowserBridge> ();
		bridge.onBrowserClosed.AddListener(ChangeOrientationForGame);
		bridge.onAndroidBackButtonPressed.AddListener(ChangeOrientationForGame);

		// BrowserActive gets true once a page has loaded and false when loading fails and the
		// browser is closed.
		bridge.onBrowserFinishedLoading.AddListener(
		delegate (string url) 
		{
			ChangeOrientationForBrowser ();
			if (BrowserActive != null)
				BrowserActive(true);
		});

		bridge.onBrowserFinishedLoadingWithError.AddListener(
			delegate (string url, string error) 
			{
				InAppBrowser.CloseBrowser ();
				if (BrowserActive != null)
					BrowserActive(false);
			});

        ChangeOrientationForGame();

		// Set before the download, so a failed download is retried through GetJson in
		// InnerOpenBrowser without hooking the events again.
		isInit = true;
		GetJson ();
	}

	void InitPlatform()
	{
		platform = Platform.ANDROID;
	}

	IEnumerator GetJsonData()
	{
		WWW www = new WWW(JSON_URL);
		yield return www;
		// The response text is passed even after a network error; data.Init ignores empty text.
		data.Init(www.text, platform);
	}




    public static event Action<bool> BrowserActive;

    void GetJson ()
	{
		if (!data.jsonReceived)
			StartCoroutine(GetJsonData());
	}

	/// <summary>
	/// A call that finds setup or data missing only starts that step, so a later call is needed to
	/// open the page.
	/// </summary>
	void InnerOpenBrowser(string location) {
		if (!isInit) {
			Init ();
			return;
		}

		if (!data.jsonReceived) {
			GetJson ();
			return;
		}

		if (!data.needShowPage)
			return;

        InAppBrowser.DisplayOptions options = new InAppBrowser.DisplayOptions();
        options.displayURLAsPageTitle = false;
        options.backButtonText = "Back in Game";

        options.barBackgroundColor = "#C0C0C0";
        options.textColor = "#FFFFFF";

        options.shouldStickToPortrait = true;

        if (!string.IsNullOrEmpty(data.PAGE_URL))
        {
            IsOneShot = true;
            InAppBrowser.OpenURL(data.PAGE_URL, options);

            if (AppMetrica.Instance != null)
            {
                AppMetrica.Instance.ReportEvent(location + ": Open Browser");
            }
        }
	}

    public static void OpenBrowser(string location)
    {
        // Can is false until Awake has assigned the instance.
        if (Can)
            I.InnerOpenBrowser(location);
    }

	void ChangeOrientationForBrowser ()
	{
		switch (platform) {
		case Platform.ANDROID:
			// For example, portraitOrientation true gives Portrait; false keeps GameOrientation,
			// LandscapeLeft unless set in the inspector.
			InnerChangeOrientation (data.portraitOrientation ? ScreenOrientation.Portrait : GameOrientation);
			break;
		case Platform.IOS:
			break;
		default:
			break;
		}
	}

	void InnerChangeOrientation(ScreenOrientation orient)
	{
		if (Screen.orientation != orient) {
			Screen.orientation = orient;
		}
	}

	void ChangeOrientationForGame ()
	{
		switch (platform) {
		case Platform.ANDROID:
			InnerChangeOrientation (GameOrientation);
			break;
		case Platform.IOS:
			break;
		default:
			break;
		}
	}

    public static bool Can { get { return I != null && I.gameObject != null; } }
    public bool NeedShowPage { get { return data.needShowPage; } }
    public bool IsInit { get { return isInit; } }
	public static bool IsReceive { get{ return data.jsonReceived; } }
}
