/*
 * Setting Target to a non-null RectTransform starts an animation. It hides this element and flies
 * a clone of it along a curved path to the target over durationSeconds, fading and shrinking the
 * clone as it goes. At the end it shows the original again and destroys the clone. The coroutine
 * runs on MojoApplication.Instance, so deactivating this object does not stop it. Each non-null
 * assignment starts another run.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace RentaFen
{
    public class FlyToTarget : MonoBehaviour
    {
        [SerializeField]
        private float durationSeconds = 0.5f;
        [SerializeField]
        private float bendFactor = 0.3f;
        [SerializeField]
        private bool isClockwise = false;
        public GameObject sparkleTrail;

        public float Duration {
            get { return durationSeconds; }
        }

        private RectTransform _target;
        public RectTransform Target {
            get { return _target; }
            set {
                _target = value;
                
                if (_target != null) 
                    MojoApplication.Instance.StartCoroutine(Run());
            }
        }

        private IEnumerator Run() {
            // The original gets a CanvasGroup if it lacks one, before cloning, so the clone
            // carries one too for its fade.
            CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
            if(canvasGroup == null) {
                canvasGroup = gameObject.AddComponent<CanvasGroup>();
            }

            GameObject clone = Instantiate(gameObject);
            // The clone's copies of these components are switched off; the original's stay
            // enabled.
            foreach(ViewModel comp in clone.GetComponents<ViewModel>()) {
                comp.enabled = false;
            }

            foreach(PropertyBinding comp in clone.GetComponents<PropertyBinding>()) {
                comp.enabled = false;
            }

            RectTransform cloneTransform = (RectTransform)clone.transform;
            // Reparented to the nearest parent Canvas while keeping its world position.
            cloneTransform.SetParent(GetComponentInParent<Canvas>().transform, true);
            cloneTransform.localScale = transform.localScale;
            Vector3 localScale = transform.localScale;
            CanvasGroup cloneCanvasGroup = clone.GetComponent<CanvasGroup>();

            canvasGroup.alpha = 0f;
            cloneCanvasGroup.alpha = 1f;

            if (sparkleTrail != null) {
                // The trail is moved under the clone and placed half the clone's height below the
                // clone's position.
                sparkleTrail.transform.SetParent(cloneTransform);
                sparkleTrail.transform.position = cloneTransform.position - new Vector3(0, cloneTransform.rect.height / 2, 0);
                sparkleTrail.SetActive(true);
            }

            float elapsed = 0f;
            Vector3 startPos = transform.position;
            // Read once, so the flight does not follow a target that moves during it.
            Vector3 targetPos = Target.position;

            // Compute a bending vector perpendicular to the trajectory
            Vector3 toTarget    = targetPos - startPos;
            // The peak sideways offset is bendFactor times the distance: 400 units at 0.3 gives
            // 120.
            float bendDistance  = toTarget.magnitude * bendFactor;

            int curveDirection  = (isClockwise) ? 1 : -1; // 1 == clockwise
            // The offset direction is the travel direction turned 90 degrees about z, a negative
            // angle when isClockwise is false.
            Quaternion q        = Quaternion.AngleAxis(curveDirection * 90, Vector3.forward);
            Vector3 bendDir     = q * toTarget.normalized;

            // x and y shrink linearly by the original x scale per second, so they near zero at the
            // end while z is untouched; a scale of 1 over 0.5 s gives 2 per second.
            float scalePerSecond = transform.localScale.x / durationSeconds;
            while (elapsed < durationSeconds) {
                float t = elapsed / durationSeconds;
                cloneCanvasGroup.alpha = 1f - t;

                float scaleDownAmount = scalePerSecond * Time.deltaTime;
                localScale -= new Vector3(scaleDownAmount, scaleDownAmount, 0);
                cloneTransform.localScale = localScale;

                cloneTransform.position = Vector3.Lerp(startPos, targetPos, t);
                // sin(t*pi) is 0 at both ends and 1 at the midpoint, so the arc meets the straight
                // line at the endpoints and is furthest from it at t = 0.5.
                cloneTransform.position += bendDir * Mathf.Sin(t * Mathf.PI) * bendDistance;

                yield return null;
                // Elapsed time is added after the yield, so the loop ends on the first frame at or
                // past the duration, with no final frame at t = 1.
                elapsed += Time.deltaTime;
            }



            if (sparkleTrail != null) {
                sparkleTrail.SetActive(false);
            }

            if (canvasGroup != null) {
                canvasGroup.alpha = 1f;
            }
            Destroy(clone);

            yield break;
        }
    }
}
