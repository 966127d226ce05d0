/*
 * Registered singleton that samples screen size every quarter second once the splash screen ends,
 * caching orientation, size and aspect ratio for other code to query. IsReady stays false until
 * the first sample, so values read earlier are defaults.
 */
using System.Collections;
using RentaFen;
using UnityEngine;
using UnityEngine.UI;
using TorneVik.Common;

namespace Dice.Client
{
    [RegisteredSingleton]
	public class ScreenManager : MonoBehaviour
	{
		[SerializeField] private RectTransform _leftContainer;
		[SerializeField] private RectTransform _rightContainer;

		private int _previousScreenWidth = 0;
		private int _previousScreenHeight = 0;

		private float _dotsPerInch;

		private bool _hasMetrics = false;

		public bool IsLandscape
		{
			get { return _screenChangedEvent.IsLandscape; }
		}

		public float DiagonalInches
		{
			get { return _screenChangedEvent.DiagonalInches; }
		}

		public bool IsLargeScreen
		{
			// Large means landscape, a diagonal of at least 6 inches, or at least 1080 pixels on
			// both sides. A 1080x1920 portrait screen qualifies by pixels alone.
			get { return IsLandscape || IsLargePhysicalScreen || (Screen.width >= 1080 && Screen.height >= 1080); }
		}

		private bool IsLargePhysicalScreen
		{
			get { return DiagonalInches >= 6f; }
		}

		public bool IsReady
		{
			get { return _hasMetrics; }
		}

		private float _aspectRatio;

		public float AspectRatio
		{
			get { return _aspectRatio; }
		}

		private ScreenLayoutChangedEvent _screenChangedEvent = new ScreenLayoutChangedEvent();

		void Awake()
		{
    	    _dotsPerInch = Screen.dpi;
			// The diagonal is computed once, as pixel diagonal over DPI. A 1080x1920 screen at 440
			// dpi has about 2203 px, which is 5.0 inches. If Screen.dpi reports 0, the float
			// division gives infinity.
			_screenChangedEvent.DiagonalInches = Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / _dotsPerInch;
      	    Screen.fullScreen = false;
		    CommonServiceFactory.Register(this);
        }

		void UpdateScreenMetrics()
		{
			_screenChangedEvent.IsLandscape = Screen.width > Screen.height;
			_screenChangedEvent.Width = Screen.width;
			_screenChangedEvent.Height = Screen.height;

			_aspectRatio = (float)Screen.width / (float)Screen.height;

			_hasMetrics = true;
		}

		IEnumerator Start()
		{
			// Waits one frame before setting the frame rate and starting to poll.
			yield return null;

			Application.targetFrameRate = 60;

			yield return new WaitWhile(() => Application.isShowingSplashScreen);
						
			while (true)
			{
				// Metrics are recomputed only when the size differs from the last sample. The
				// first pass always differs from the initial zeros.
				if (Screen.width != _previousScreenWidth || Screen.height != _previousScreenHeight)
				{
					UpdateScreenMetrics();
					_previousScreenWidth = Screen.width;
					_previousScreenHeight = Screen.height;
				}

                yield return new WaitForSeconds(0.25f);
            }
        }
	}
}
