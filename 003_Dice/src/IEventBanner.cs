using UnityEngine;

/// <summary>
/// A banner cell in the events lobby that opens its event.
/// </summary>
public interface IEventBanner
{
    string EventTitle { get; }
    string EventSubtitle { get; }
    string EnterButtonText { get; }
    Sprite EventBackgroundSprite { get; }
    void OpenEvent();
}
