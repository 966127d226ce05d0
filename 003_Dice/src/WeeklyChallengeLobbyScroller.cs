/*
 * Lobby scroller for the weekly challenge view. Start takes the lobby view model from Views, runs
 * the base Setup, and registers for OnLobbyReadyForDisplay. When that fires, the glue element
 * named "EndGoal" inside an end-goal cell is recentered.
 */
using System.Collections.Generic;
using UnityEngine;
using TorneVik.Common;

public class WeeklyChallengeLobbyScroller : LobbyScroller<WeeklyChallengeLobbyViewModel, WeeklyChallengeLobbyCellViewModel, WeeklyChallengeLobbyCellModel> 
{
    [SerializeField][Tooltip("The scrolling sticky clouds gameobject")]
    private Transform _stickyClouds;

    private void Start()
    {
        _lobby = CommonServiceFactory.GetService<Views>().WeeklyChallengeLobbyView;
        Setup();

        // Registered after Setup; the handler ignores the event's bool argument.
        OnLobbyReadyForDisplay += RecenterStickyClouds;
    }

    private VerticalGlueElement FindStickyCloudGlueElement(List<WeeklyChallengeLobbyCellViewModel> cells)
    {
        // The first end-goal cell holding a glue element named "EndGoal" wins; returns null when
        // none match, e.g. an empty cell list.
        foreach (var cell in cells)
        {
            if (cell.IsEndGoal) 
            {
                var glueElements = cell.GetComponentsInChildren<VerticalGlueElement>();
                foreach (var glueElement in glueElements)
                {
                    if (glueElement.name == "EndGoal") 
                    {
                        return glueElement;
                    }
                }
            }
        }
        return null;
    }

    private void RecenterStickyClouds(bool ignore)
    {
        // Nothing happens unless _stickyClouds is assigned, even though the element is found by
        // name rather than through that transform.
        if (_stickyClouds != null)
        {
            var stickyCloudsGlueElement = FindStickyCloudGlueElement(_lobbyCells);
            if (stickyCloudsGlueElement != null)
            {
                stickyCloudsGlueElement.CenterGrabbedGameobject();
            }
        }
    }
}
