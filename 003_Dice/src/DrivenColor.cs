/*
 * Copies the master Graphic's colour onto this object's Graphic every LateUpdate, so it follows
 * the master each frame.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent( typeof( Graphic ) )]
public class DrivenColor : MonoBehaviour
{
	[SerializeField]
	Graphic _masterGraphic = null;

	Graphic _targetGraphic = null;

	void Start()
	{
		_targetGraphic = GetComponent<Graphic>();
	}

	void LateUpdate()
	{
		_targetGraphic.color = _masterGraphic.color;
	}
}
