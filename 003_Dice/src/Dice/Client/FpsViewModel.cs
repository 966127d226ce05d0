/*
 * Shows a frames-per-second readout. The object hides itself in Start. Each time it is enabled, it
 * starts a loop that raises a change for the formatted text once a second, using Unity's smoothed
 * frame time. Disabling the GameObject stops that coroutine, so each enable starts a fresh one.
 */
using RentaFen;
using System.Collections;
using UnityEngine;

namespace Dice.Client
{
    public class FPSViewModel : ViewModel
    {
        public FPSViewModel() : base()
        {
        }

        protected override void Start()
        {
            base.Start();
            this.gameObject.SetActive(false);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            this.StartCoroutine(UpdateFps());
        }

        #region Bindings
        /// <summary>
        /// This is the reciprocal of the smoothed frame time, so 0.02 s gives 50. The n0 format
        /// then shows it with no decimals.
        /// </summary>
        public float FramesPerSecond { get { return 1f / Time.smoothDeltaTime; } }
        public string FramesPerSecondText { get { return string.Format("FPS: {0:n0}", FramesPerSecond); } }
        #endregion

        #region Coroutines
        private IEnumerator UpdateFps()
        {
            while (true)
            {
                yield return new WaitForSeconds(1);
                RaisePropertyChanged("FramesPerSecondText", FramesPerSecondText);
            }
        }
        #endregion
    }
}
