/*
 * Doubles a ScrollRect's velocity at the moment a single-finger touch ends, provided the content
 * is already moving at least the minimum speed.
 */
using Dice.Client.Modules;
using UnityEngine;
using UnityEngine.UI;
using TorneVik.Common;


namespace Dice.Client
{
[RequireComponent(typeof(ScrollRect))]
public class ScrollRectBooster : MonoBehaviour
{
    [SerializeField]
    private float _minSpeedForBoost = 1000f;

    private bool _wasTouchDown;
    private ScrollRect _scrollRect;

    private void Awake()
    {
        _scrollRect = GetComponent<ScrollRect>();
    }

    private void LateUpdate ()
    {
        // Only a single touch arms the boost. With two or more touches the flag keeps its previous
        // value.
        if (Input.touchCount == 1)
        {
            _wasTouchDown = true;
        }
        else if (Input.touchCount == 0)
        {
            if (_wasTouchDown)
            {
                // This runs in the first LateUpdate with no touches, after the ScrollRect has
                // picked up the release velocity.
                Boost();
            }

            _wasTouchDown = false;
        }
    }

    private void Boost()
    {
        if (_scrollRect.velocity.magnitude >= _minSpeedForBoost)
        {
            _scrollRect.velocity *= 2;
        }
    }
}
}
