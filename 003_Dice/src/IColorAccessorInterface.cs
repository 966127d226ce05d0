/// <summary>
/// A component that takes its colour from the theme's colour database.
/// </summary>
public interface IColorAccessorInterface
{
    void ForceUpdateColor();
    void ResetGraphicColor();
}
