/*
 * Abstract MonoBehaviour base that subclasses complete with build-time and graphic-color hooks.
 */
using UnityEngine;

public abstract class TaskOnBuild : MonoBehaviour, IColorAccessorInterface
{
    public abstract void OnBuild();
    public abstract void ForceUpdateColor();
    public abstract void ResetGraphicColor();
}
