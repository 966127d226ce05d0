/*
 * Shows short popup messages, called moments, during player-versus-player games. Awake registers
 * the component and two domain event handlers. After each played turn, the first handler tests the
 * close-game, large-straight and three-of-a-kind moments in that order and raises a
 * MessagePopupEvent for the first that qualifies. The second handler shows a random start message
 * on 30% of game-start moment events. A moment with a turn number is judged by turn and score gap,
 * and one without by the last roll's category and a random draw; an app-open counter in
 * PlayerPrefs reads back as zero at every multiple of five.
 */
using Dice.Client;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.UI;
using UnityEngine;
using System;
using System.Collections.Generic;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

[RegisteredSingleton("DiceUXV5")]
public class NorsavanMomentsManager : PropertyNotifyingMonoBehaviour
{
    /// <summary>
    /// A close game means the scores differ by less than this, so a gap of 20 counts and 21 does
    /// not.
    /// </summary>
    public const int ElenMomentCloseMatchDifference = 21;
    private const string AppOpenCountKey = "AppOpenCount";
    private const int AppEnterResetCount = 5;
    /// <summary>
    /// This is an int, so the Moment constructor taking a turn is chosen; the popup shows on turn
    /// 12, one after this value.
    /// </summary>
    private const int MomentTypePvpCloseGameTurn = 11;
    public const string MomentTypePvpLargeStraight = "MomentTypePvpLargeStraight";
    public const string MomentTypePvpThreeOfAKind = "MomentTypePvpThreeOfAKind";
    public const string MomentTypePvpCloseGame = "MomentTypePvpCloseGame";
    public const string MomentTypePvpGameStart = "MomentTypePvpGameStart";
    /// <summary>
    /// Chance per qualifying roll or game start, compared against UnityEngine.Random.value.
    /// </summary>
    public const float NorsavanMomentLargeStraightFrequency = 0.3f;
    public const float NorsavanMomentThreeOfAKindFrequency = 0.3f;
    public const float NorsavanMomentPvpGameStartFrequency = 0.3f;

    private Dictionary<string, Moment> _momentsDictionary;

    protected void Awake()
    {
        CommonServiceFactory.Register(this);

        // At most one popup per turn: the else-if chain stops at the first moment that qualifies,
        // starting with close game.
        DomainEvents.RegisterDomainEventHandler<PlayedTurnEvent>(evt =>
        {
            if (Singleton<UserService>.Instance.IsLoggedIn)
            {
                Moment moment = null;
                if (MomentsDictionary.TryGetValue(MomentTypePvpCloseGame, out moment) && ShouldShowNorsavanMomentDialog(moment, evt.Game, evt.TurnNumber))
                {
                    DomainEvents.Raise(new MessagePopupEvent
                        {
                            PopupMessage = moment.PopupMessage
                        });
                }
                else if (MomentsDictionary.TryGetValue(MomentTypePvpLargeStraight, out moment) && ShouldShowNorsavanMomentDialog(moment, evt.Game, evt.TurnNumber))
                {
                    DomainEvents.Raise(new MessagePopupEvent
                        {
                            PopupMessage = moment.PopupMessage
                        });
                }
                else if (MomentsDictionary.TryGetValue(MomentTypePvpThreeOfAKind, out moment) && ShouldShowNorsavanMomentDialog(moment, evt.Game, evt.TurnNumber))
                {
                    DomainEvents.Raise(new MessagePopupEvent
                    {
                        PopupMessage = moment.PopupMessage
                    });
                }
            }
        });

        DomainEvents.RegisterDomainEventHandler<MomentEvent>(evt =>
        {
            // The random draw happens before the login check; about 30% of game-start events
            // produce a message.
            if (evt.MomentType == MomentTypePvpGameStart && UnityEngine.Random.value < NorsavanMomentPvpGameStartFrequency)
            {
                if (Singleton<UserService>.Instance.IsLoggedIn)
                {
                    DomainEvents.Raise(new MessagePopupEvent
                    {
                        PopupMessage = GetRandomGameStartMessage()
                    });
                }
            }
        });
    }

    /// <summary>
    /// Built on first access, so the localized text is looked up only then.
    /// </summary>
    public Dictionary<string, Moment> MomentsDictionary
    {
        get
        {
            if (_momentsDictionary == null)
            {
                _momentsDictionary = new Dictionary<string, Moment>
                {
                    { MomentTypePvpLargeStraight, new Moment(MomentTypePvpLargeStraight, LocalizationManager.GetString(MomentTypePvpLargeStraight, "A large straight, like the Strait of Malacca. Look it up.", "Norsavan moment dialog message for PvpLargeStraight"), NorsavanMomentLargeStraightFrequency) },
                    { MomentTypePvpThreeOfAKind, new Moment(MomentTypePvpThreeOfAKind, LocalizationManager.GetString(MomentTypePvpThreeOfAKind, "The best things always come in threes.", "Norsavan moment dialog message for PvpThreeOfAKind"), NorsavanMomentThreeOfAKindFrequency) },
                    { MomentTypePvpCloseGame, new Moment(MomentTypePvpCloseGame, LocalizationManager.GetString(MomentTypePvpCloseGame, "Close game! This could get a little dicey.", "Norsavan moment dialog message for PvpCloseGame"), MomentTypePvpCloseGameTurn) }
                };
            }
            return _momentsDictionary;
        }
    }

    private static string GetRandomGameStartMessage()
    {
        // Range with int bounds excludes the maximum, so keys NewGamePopupText1 to
        // NewGamePopupText6 are used, all sharing one fallback text.
        int randomNumber = UnityEngine.Random.Range(1, 7);
        return LocalizationManager.GetString("NewGamePopupText" + randomNumber, "May the best player win!", "Text shown on a popup when you start a new game.");
    }
    
    /**
     * Get an appEnterMessage that is tied with a particular index
     */
    public static string GetAppEnterMessage(int index)
    {
        // The key is AppEnterMessage followed by the index, and every index shares one fallback
        // text.
        return LocalizationManager.GetString("AppEnterMessage" + index, "Hey there, good lookin'!", "Played randomly when you enter the app a set number of times");
    }

    /// <summary>
    /// A moment with TurnToShow of 0 or more is judged by turn and score gap, while -1 selects the
    /// roll-category check. Both checks return false for a null game.
    /// </summary>
    public bool ShouldShowNorsavanMomentDialog(Moment moment, Game game = null, int currentTurn = -1)
    {
        var shouldShowNorsavanMomentDialog = false;

        if (moment.TurnToShow >= 0)
        {
            shouldShowNorsavanMomentDialog = ShouldShowNorsavanMomentPvpCloseGame(moment, game, currentTurn);
        }
        else
        {
            shouldShowNorsavanMomentDialog = ShouldShowNorsavanMomentByScoreType(moment, game);
        }

        return shouldShowNorsavanMomentDialog;
    }

    /// <summary>
    /// Example: TurnToShow 11, current turn 12 and scores 140 and 125 give a gap of 15, which is
    /// below 21, so the result is true. Both players must exist and the mode must be Pvp.
    /// </summary>
    public bool ShouldShowNorsavanMomentPvpCloseGame(Moment moment, Game game, int currentTurn)
    {
        return game != null
               && game.GameMode == GameMode.Pvp
               && game.Player1 != null
               && game.Player2 != null
               && moment.TurnToShow + 1 == currentTurn
               && Math.Abs(game.Player1.Score - game.Player2.Score) < ElenMomentCloseMatchDifference;
    }

    /// <summary>
    /// The last roll must match the moment's category and score above zero, and then passes with
    /// chance Probability.
    /// </summary>
    private bool ShouldShowNorsavanMomentByScoreType(Moment moment, Game game)
    {
        return game != null
               && game.GameMode == GameMode.Pvp
               && game.LastRoll != null
               && game.LastRoll.Category == moment.RollCategory
               && game.LastRoll.Points > 0
               && UnityEngine.Random.value < moment.Probability;
    }

    /// <summary>
    /// Reads the int, which is 0 when absent. A value that is a multiple of resetCount, including
    /// 0, is written back as 0. With resetCount 5, both 5 and 10 read as 0, while 7 reads as 7.
    /// </summary>
    private int SettingWithResetCount(int resetCount, string key)
    {
        var value = PlayerPrefs.GetInt(key);
        if (value % resetCount == 0)
        {
            value = 0;
            PlayerPrefs.SetInt(key, value);
        }
        return value;
    }

    /// <summary>
    /// Reading can write PlayerPrefs through SettingWithResetCount; the setter stores the raw
    /// value.
    /// </summary>
    public int AppEnterCount
    {
        get { return SettingWithResetCount(AppEnterResetCount, AppOpenCountKey); }
        set { PlayerPrefs.SetInt(AppOpenCountKey, value); }
    }
}

/// <summary>
/// One moment: its type key, popup text, chance and optional turn.
/// </summary>
public class Moment
{
    /// <summary>
    /// Defaults are probability 1.0 and TurnToShow -1, so the moment is judged by roll category.
    /// </summary>
    public Moment(string momentType, string popupMessage)
    {
        Initialize(momentType, popupMessage, 1.0f, -1);
    }

    /// <summary>
    /// Turn-based moment; the turn check draws no random number, so Probability is unused there.
    /// </summary>
    public Moment(string momentType, string popupMessage, int turnToShow)
    {
        Initialize(momentType, popupMessage, 1.0f, turnToShow);
    }

    public Moment(string momentType, string popupMessage, float probability)
    {
        Initialize(momentType, popupMessage, probability, -1);
    }

    public float Probability { get; private set; }

    public string PopupMessage { get; private set; }

    public string MomentType { get; private set; }

    public int TurnToShow { get; private set; }

    /// <summary>
    /// Derived from MomentType; any other type, such as close game, maps to RollCategory.None.
    /// </summary>
    public RollCategory RollCategory
    {
        get
        {
            RollCategory rollCategory = RollCategory.None;
            if (MomentType == NorsavanMomentsManager.MomentTypePvpLargeStraight)
            {
                rollCategory = RollCategory.LargeStraight;
            }
            else if (MomentType == NorsavanMomentsManager.MomentTypePvpThreeOfAKind)
            {
                rollCategory = RollCategory.ThreeOfAKind;
            }
            return rollCategory;
        }
    }

    private void Initialize(string momentType, string popupMessage, float probability, int turnToShow)
    {
        MomentType = momentType;
        PopupMessage = popupMessage;
        Probability = probability;
        TurnToShow = turnToShow;
    }
}
