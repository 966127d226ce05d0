/*
 * Data for one row of the weekly challenge lobby list: its kind, the score it stands for, an
 * optional buddy, and the sprites and rank used to draw it.
 */
using UnityEngine;
using RentaFen;
using TorneVik.Common;

/// <summary>
/// Identifies the model used to populate a weekly challenge lobby cell
/// </summary>
public class WeeklyChallengeLobbyCellModel : ScrollableLobbyCellModel
{
    #region Constructors

    public WeeklyChallengeLobbyCellModel()
    {
    }

    public WeeklyChallengeLobbyCellModel(CellType type, int score)
    {
        Type = type;
        Score = score;
    }

    public WeeklyChallengeLobbyCellModel(CellType type, int score, UserInfo buddy)
    {
        Type = type;
        Score = score;
        Buddy = buddy;
    }

    #endregion Constructors

    #region Enums

    /// <summary>
    /// The cell view model's SetData uses the type to decide which properties to raise; EndGoal
    /// only sets its flag.
    /// </summary>
    public enum CellType
    {
        Buddy,
        Milestone,
        EndGoal,
        Me
    }

    #endregion Enums

    #region Properties

    public CellType Type { get; set; }

    public Sprite BackgroundTile { get; set; }

    public UserInfo Buddy { get; set; }

    public Sprite RainbowTile { get; set; }

    public bool IsRainbow { get; set; }

    public Sprite Rank { get; set; }

    public int CellRank { get; set; }

    #endregion Properties
}
