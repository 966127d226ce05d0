/*
 * On Start, the Toggle joins the nearest ToggleGroup on this object or a parent, or gets a null
 * group if none is found.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class EnrollInToggleGroup : MonoBehaviour
{
    void Start()
    {
        GetComponent<Toggle>().group = GetComponentInParent<ToggleGroup>();
    }
}
