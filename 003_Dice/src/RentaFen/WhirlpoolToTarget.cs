using System.Collections;
using UnityEngine;

namespace RentaFen
{
    /// <summary>
    /// Assigning a non-null Target whirls this object into it: it circles the target while the
    /// circle and the object shrink to nothing over the Duration, then returns to its place.
    /// </summary>
    public class WhirlpoolToTarget : MonoBehaviour
    {
        [SerializeField]
        private float durationSeconds = 0.75f;
        [SerializeField]
        private float turns = 1.5f;

        public float Duration {
            get { return durationSeconds; }
        }

        private RectTransform _target;
        public RectTransform Target {
            get { return _target; }
            set {
                _target = value;

                // Runs on MojoApplication.Instance, as FlyToTarget does, so it outlives disabling.
                if (_target != null)
                    MojoApplication.Instance.StartCoroutine(Run());
            }
        }

        private IEnumerator Run() {
            Vector3 origPos = transform.position;
            Vector3 origScale = transform.localScale;
            Vector3 center = Target.position;
            Vector3 offset = origPos - center;

            float elapsed = 0f;
            while (elapsed < durationSeconds) {
                float t = elapsed / durationSeconds;
                Quaternion q = Quaternion.AngleAxis(360f * turns * t, Vector3.forward);
                transform.position = center + q * (offset * (1f - t));
                transform.localScale = origScale * (1f - t);

                yield return null;
                elapsed += Time.deltaTime;
            }

            transform.position = origPos;
            transform.localScale = origScale;
        }
    }
}
