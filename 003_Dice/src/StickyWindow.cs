using UnityEngine;

/// <summary>
/// Angular window of +/- alpha around a direction, with both limits kept in [-Pi, Pi].
/// </summary>
public struct StickyWindow // used in Sticky Scroll View
{
		private delegate bool CheckAngleDlgt(float l, float angle, float u);
		private CheckAngleDlgt checkAngle;

		private float m_alpha_u;
		private float m_alpha_l;

		// Requires: alpha >= 0, direction != null && direction != 0
		// Ensures: The window limits are within [-Pi, Pi]
		public StickyWindow(Vector2 vec, float alpha)
		{
				float angle = vectorAngle(vec);
				m_alpha_u = angle + alpha;
				m_alpha_l = angle - alpha;
				if(m_alpha_u > Mathf.PI)
				{
						m_alpha_u -= 2 * Mathf.PI;
				}
				if (m_alpha_l < -Mathf.PI)
				{
						m_alpha_l += 2 * Mathf.PI;
				}

				// When a limit wrapped past +/-Pi, the upper limit ends up below the lower one and
				// the window spans the Pi seam, so either end may match. E.g. angle 3.0, alpha 0.5
				// gives u ≈ -2.78, l = 2.5.
				if (m_alpha_u < 0.0f && 0.0f < m_alpha_l)
				{
						checkAngle = (l, ang, u) => (ang <= u || l <= ang);
				}
				else
				{
						checkAngle = (l, ang, u) => (l <= ang && ang <= u);
				}
			
		}

		// Return the radian measure from the 'direction' vector to the x-axis
		public static float vectorAngle(Vector2 vec)
		{
				// A -0 here would make y/x an infinity of the wrong sign, so (0, 1) would come out
				// as -Pi/2.
				vec.x = vec.x == -0.0f ? 0.0f : vec.x;
				// Atan alone only covers (-Pi/2, Pi/2). For negative x this adds Pi with the sign
				// of y, e.g. (-1, 1) gives -Pi/4 + Pi = 3Pi/4.
				return Mathf.Atan(vec.y / vec.x) + Mathf.PI * (1.0f - Mathf.Sign( vec.x )) * Mathf.Sign( vec.y) / 2.0f;
		}

		// Return true if the vector is within the window
		public bool VectorInWindow( Vector2 vec )
		{
				float angle = vectorAngle( vec );
				return checkAngle( m_alpha_l, angle, m_alpha_u );
		}

}
