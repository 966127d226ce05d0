/*
 * Page indicator item whose selected object is hidden in Awake and then shown only while
 * IsPageActive is true. The setter switches the object, and a missing object is skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class HorizontalPageIndicator : MonoBehaviour
{
    [SerializeField]
    [Tooltip("The object to be activated when the page this item pertains to is active")]
    private GameObject _selectedObject;

    private bool _isPageActive = false;

    private void Awake()
    {
        if (_selectedObject != null)
        {
            _selectedObject.SetActive(false);
        }
    }

    public bool IsPageActive
    {
        get { return _isPageActive; }
        set
        {
            _isPageActive = value;

            if (_selectedObject != null)
            {
                _selectedObject.SetActive(_isPageActive);
            }
        }
    }
}
