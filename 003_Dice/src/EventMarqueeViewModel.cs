/*
 * Wraps one marquee model for data binding. SetData casts its argument and stores it through
 * MarqueeData, whose setter raises a change for the bindings. Each read-only property passes one
 * field of the model through, and falls back to a fixed default when no model is set: 0 for
 * numbers, an empty string for text, MinValue for the start time and MaxValue for the end time.
 */
using System;
using System.Collections.Generic;
using RentaFen;
using UnityEngine;
using TorneVik.Common;

public class EventMarqueeViewModel : ViewModel
{
    private MarqueeModel _marqueeData;

    public EventMarqueeViewModel()
    {
    }

    public override void SetData(object data)
    {
        // This is a direct cast, so an argument of another type throws InvalidCastException, while
        // null is stored and gives the defaults.
        MarqueeData = (MarqueeModel)data;
    }

    public MarqueeModel MarqueeData
    {
        get { return _marqueeData; }
        set
        {
            _marqueeData = value;
            // Every property reads from this field, so one raise follows each new model.
            RaisePropertyChanged();
        }
    }


    public int Id
    {
        get
        {
            return _marqueeData != null
                       ? _marqueeData.Id
                       : 0;
        }
    }

    public int Order
    {
        get
        {
            return _marqueeData != null
                       ? _marqueeData.Order
                       : 0;
        }
    }

    public DateTime StartTime
    {
        get
        {
            return _marqueeData != null
                       ? _marqueeData.StartTime
                       : DateTime.MinValue;
        }
    }

    /// <summary>
    /// With no model, the window runs from MinValue to MaxValue and so covers any time.
    /// </summary>
    public DateTime EndTime
    {
        get
        {
            return _marqueeData != null
                       ? _marqueeData.EndTime
                       : DateTime.MaxValue;
        }
    }

    public int DurationSeconds
    {
        get
        {
            return _marqueeData != null
                       ? _marqueeData.DurationSeconds
                       : 0;
        }
    }

    public string Icon
    {
        get
        {
            return _marqueeData != null
                       ? _marqueeData.IconUrl
                       : string.Empty;
        }
    }

    public string BannerBackground
    {
        get
        {
            return _marqueeData != null
                       ? _marqueeData.BannerBackground
                       : string.Empty;
        }
    }

    /// <summary>
    /// This is an iterator: the model is read only when enumeration first advances, not when the
    /// property is read, and no model gives an empty sequence.
    /// </summary>
    public IEnumerator<RewardModel> Rewards
    {
        get
        {
            if (_marqueeData == null)
            {
                yield break;
            }

            foreach (RewardModel reward in _marqueeData.Rewards)
            {
                yield return reward;
            }
        }
    }

    public string ButtonText
    {
        get
        {
            return _marqueeData != null
                       ? _marqueeData.ButtonText
                       : string.Empty;
        }
    }

    public string Title
    {
        get
        {
            return _marqueeData != null
                       ? _marqueeData.Title
                       : string.Empty;
        }
    }

    public string Subtitle
    {
        get
        {
            return _marqueeData != null
                       ? _marqueeData.Subtitle
                       : string.Empty;
        }
    }

    public string DeepLinkUrl
    {
        get
        {
            return _marqueeData != null
                       ? _marqueeData.DeepLinkUrl
                       : string.Empty;
        }
    }

    public void NavigateToDeepLink()
    {
        Debug.LogWarning("NavigateToDeepLink - Not Yet Implemented");
    }
}
