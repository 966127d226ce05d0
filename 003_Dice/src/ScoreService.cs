/*
 * Exposes three scoring values set in the inspector as read-only properties, and registers itself
 * in Awake so scoring code can fetch them through CommonServiceFactory.
 */
using UnityEngine;
using TorneVik.Common;

public class ScoreService : MonoBehaviour
{
#pragma warning disable 0649
    /// <summary>
    /// Warning 0649 is silenced because only serialization assigns these fields.
    /// </summary>
    [SerializeField]
    private int _yahtzeeBonus;

    [SerializeField]
    private int _upperCellBonusThreshold;

    [SerializeField]
    private int _upperCellBonus;
#pragma warning restore 0649

    void Awake() 
    {
        CommonServiceFactory.Register<ScoreService>(this);
    }

    public int YahtzeeBonus 
    {
        get
        {
            return _yahtzeeBonus;
        }
    }

    public int UpperCellBonusThreshold
    {
        get
        {
            return _upperCellBonusThreshold;
        }
    }

    public int UpperCellBonus
    {
        get
        {
            return _upperCellBonus;
        }
    }
}
