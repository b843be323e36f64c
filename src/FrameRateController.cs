/*
 * Switches the application between a high and a low frame rate, choosing high each frame while
 * input, a counted request or a timed request is active. Other code raises the rate through a
 * Begin/End pair that bumps a counter, or by extending a game-time or real-time deadline. Update
 * calls _Set, which checks those and the input. _SetFPS then applies the result through
 * Application.targetFrameRate or QualitySettings.vSyncCount, depending on the vsync count captured
 * in Start.
 */
using UnityEngine;


namespace TordeRel
{
	public class FrameRateController : SingletonMonoBehaviour<FrameRateController>
	{
		public int highFPS = 60;
		public int lowFPS = 30;

		/// <summary>
		/// Only matters when vsync was on at start: either drop vsync for the low rate, or keep
		/// vsync and wait two vertical blanks per frame.
		/// </summary>
		public enum VSyncMode
		{
			DisableVSyncForLowFPS = 0,
			UseSecondBlankForLowFPS = 1
		}

		public VSyncMode vsyncMode = VSyncMode.UseSecondBlankForLowFPS;

		public bool disableOnWebGL;

		public bool mouseOrFingerDownRequestsHighFPS = true;
		public bool mouseMoveRequestsHighFPS;

		public float keepHighFPSForSeconds = 3.0f;
		public float highFPSSecondsAtStart = 5.0f;

		public bool debugLog = false;

		bool _isHighFPS = true;

		float _highFPSUntilGameTime = 0f;
		float _highFPSUntilRealTime = 0f;

		int _requestHighFPSCounter;
		/// <summary>
		/// -1 means not yet checked, 1 enabled and 0 disabled; the getter fills it in on first
		/// read, so disableOnWebGL is only consulted then.
		/// </summary>
		int _enabledOnCurrentPlatform = -1;

		public static bool isHighFPS {
			get {
				return Instance._isHighFPS;
			}
		}

		public static void BeginRequestHighFPS()
		{
			++Instance._requestHighFPSCounter;
		}

		public static void EndRequestHighFPS()
		{
			// Keeps the counter from going below zero; an unmatched End only logs a warning.
			if (Instance._requestHighFPSCounter > 0)
			{
				--Instance._requestHighFPSCounter;
			}
			else
			{
				Debug.LogWarning("FrameRateController: EndRequestHighFPS() without prior BeginRequestHighFPS()");
			}
		}

		public bool isEnabledOnCurrentPlatform
		{
			get
			{
				if (_enabledOnCurrentPlatform == -1)
				{
					_enabledOnCurrentPlatform = 1;
					var platform = PlatformHelper.GetPlatform();

					if (disableOnWebGL && platform == PlatformHelper.Platform.WebGL)
					{
						_enabledOnCurrentPlatform = 0;
					}
				}

				return _enabledOnCurrentPlatform == 1;
			}
		}

		public static void RequestHighFPSForSeconds(float gameTimeDelta)
		{
			// Mathf.Max means a request never shortens an existing window: at Time.time 5 with a
			// deadline of 10, a 2-second request computes 7 and the deadline stays 10.
			Instance._highFPSUntilGameTime = Mathf.Max(Instance._highFPSUntilGameTime, Time.time + gameTimeDelta);
		}

		public static void RequestHighFPSForSecondsRealtime(float realTimeDelta)
		{
			Instance._highFPSUntilRealTime = Mathf.Max(Instance._highFPSUntilRealTime, Time.realtimeSinceStartup + realTimeDelta);
		}

		// Use this for initialization
		void Start()
		{
			// Captured before any change so the high state can restore the starting vsync setting
			// later.
			_initialVsyncCount = QualitySettings.vSyncCount;

			// Set to false first so the following _SetFPS(true) is not skipped by the
			// unchanged-state check and really applies the high settings.
			_isHighFPS = false;
		
			_SetFPS(true);

			RequestHighFPSForSeconds(highFPSSecondsAtStart);

			_Set();
		}
	
		// Update is called once per frame
		void Update()
		{
			_Set();
		}

		void _Set()
		{
			if (false == isEnabledOnCurrentPlatform)
			{
                return;
			}

			bool mouseOrFingerIsDown = false;

			if (mouseOrFingerDownRequestsHighFPS)
			{
				if (Input.anyKey || Input.touchCount > 0 || Input.mouseScrollDelta != Vector2.zero)
				{
					mouseOrFingerIsDown = true;
				}
			}

			if (mouseMoveRequestsHighFPS)
			{
				if(Input.mousePosition != _lastMousePosition)
				{
					_lastMousePosition = Input.mousePosition;
					mouseOrFingerIsDown = true;
				}
			}
		
			// Input extends the real-time window, so high FPS lasts keepHighFPSForSeconds past the
			// last input even when game time is scaled or paused.
			if (mouseOrFingerIsDown && keepHighFPSForSeconds > 0.0f)
			{
				RequestHighFPSForSecondsRealtime(keepHighFPSForSeconds);
			}

			if (_requestHighFPSCounter > 0 || _highFPSUntilRealTime > Time.realtimeSinceStartup || _highFPSUntilGameTime > Time.time)
			{
				_SetFPS(true);
			}
			else
			{
				_SetFPS(false);
			}
		}
		
		Vector3 _lastMousePosition;

		int _initialVsyncCount;

		void _SetFPS(bool high)
		{
			if (false == isEnabledOnCurrentPlatform)
			{
				return;
			}

			if (high == _isHighFPS)
			{
				// Returns early only when the state is unchanged and the target frame rate already
				// matches it.
				if (Application.targetFrameRate == (high ? highFPS : lowFPS))
				{
					return;
				}
			}

			_isHighFPS = high;

			if (_initialVsyncCount > 0)
			{
				if (vsyncMode == VSyncMode.DisableVSyncForLowFPS)
				{
					if (high)
					{
						QualitySettings.vSyncCount = _initialVsyncCount;
						Application.targetFrameRate = highFPS;

						if (debugLog)
						{
							Debug.Log("Set Framerate to high with vsync: " + _initialVsyncCount);
						}
					}
					else
					{
						QualitySettings.vSyncCount = 0;
						Application.targetFrameRate = lowFPS;
					
						if (debugLog)
						{
							Debug.Log("Disable Vsync, set Framerate to low: " + lowFPS);
						}
					}
				}
				else
				{
					// Two vertical blanks per frame halves the display rate, e.g. 30 fps on a 60
					// Hz display; only a starting vsync count of 1 is switched, larger counts are
					// left as they are.
					int mininterval = 2;

					if (_initialVsyncCount < mininterval)
					{
						if (high)
						{
							QualitySettings.vSyncCount = _initialVsyncCount;

							if (debugLog)
							{
								Debug.Log("Set Framerate to high with vsync: " + _initialVsyncCount);
							}
						}
						else
						{
							QualitySettings.vSyncCount = mininterval;

							if (debugLog)
							{
								Debug.Log("Set Framerate to low with vsync: " + mininterval);
							}
						}
					}
				}
			}
			else
			{
				// With vsync off at start, only targetFrameRate changes.
				if (high)	
				{
					Application.targetFrameRate = highFPS;

					if (debugLog)
					{
						Debug.Log("Set Framerate to high: " + highFPS);
					}
				}
				else
				{
					Application.targetFrameRate = lowFPS;

					if (debugLog)
					{
						Debug.Log("Set Framerate to low: " + lowFPS);
					}
				}
			}
		}
	}
}
