/*
 * Holds the push-prompt counters. The constructor reads each persisted counter from PlayerPrefs
 * under a "PushApprovalState." key, defaulting to 0. Every setter writes the new value straight
 * back, so an increment like NumSessions++ is saved immediately. NumTurnsPlayedThisSession and
 * UserLevelReached are plain properties that start at 0 in each new instance.
 */
using UnityEngine;

namespace Dice.Client
{
    public class PushApprovalState
    {
        private int _numTurnsPlayed;
        private int _numSessions;
        private int _numPvPGamesCompleted;
        private int _numDmsGamesCompleted;
        private int _numTournamentGamesCompleted;
        private int _numGamesWon;
        private int _numPurchases;

        public PushApprovalState()
        {
            // Missing keys read as 0, so a fresh install starts every counter at zero.
            _numTurnsPlayed = PlayerPrefs.GetInt("PushApprovalState.NumTurnsPlayed", 0);
            _numSessions = PlayerPrefs.GetInt("PushApprovalState.NumSessions", 0);
            _numPvPGamesCompleted = PlayerPrefs.GetInt("PushApprovalState.NumPvPGamesCompleted", 0);
            _numDmsGamesCompleted = PlayerPrefs.GetInt("PushApprovalState.NumDmsGamesCompleted", 0);
            _numTournamentGamesCompleted = PlayerPrefs.GetInt("PushApprovalState.NumTournamentGamesCompleted", 0);
            _numGamesWon = PlayerPrefs.GetInt("PushApprovalState.NumGamesWon", 0);
            _numPurchases = PlayerPrefs.GetInt("PushApprovalState.NumPurchases", 0);
        }

        public void Reset()
        {
            // Goes through the setters, so the stored PlayerPrefs values are zeroed too.
            // UserLevelReached is not reset.
            NumPurchases = 0;
            NumGamesWon = 0;
            NumTournamentGamesCompleted = 0;
            NumDmsGamesCompleted = 0;
            NumPvPGamesCompleted = 0;
            NumSessions = 0;
            NumTurnsPlayedThisSession = 0;

            this.NumTurnsPlayed = 0;
        }

        /// <summary>
        /// Held in memory only; counts online turns since this instance was created or reset.
        /// </summary>
        public int NumTurnsPlayedThisSession { get; set; }
        public int UserLevelReached { get; set; }

        /// <summary>
        /// Each setter below writes through to PlayerPrefs under the same key the constructor
        /// reads.
        /// </summary>
        public int NumTurnsPlayed
        {
            get { return _numTurnsPlayed; }
            set
            {
                _numTurnsPlayed = value;
                PlayerPrefs.SetInt("PushApprovalState.NumTurnsPlayed", value);
            }
        }
        public int NumSessions
        {
            get { return _numSessions; }
            set
            {
                _numSessions = value;
                PlayerPrefs.SetInt("PushApprovalState.NumSessions", value);
            }
        }
	    /// <summary>
	    /// Derived, not stored. For example, 1 PvP, 0 DMS and 0 tournament games give 1, the value
	    /// the first-any-game trigger waits for.
	    /// </summary>
	    public int NumTotalGamesOfPvpDmsTournamentCompleted
	    {
		    get { return _numPvPGamesCompleted + _numDmsGamesCompleted + _numTournamentGamesCompleted; }
	    }
        public int NumPvPGamesCompleted
        {
            get { return _numPvPGamesCompleted; }
            set
            {
                _numPvPGamesCompleted = value;
                PlayerPrefs.SetInt("PushApprovalState.NumPvPGamesCompleted", value);
            }
        }
        public int NumDmsGamesCompleted
        {
            get { return _numDmsGamesCompleted; }
            set
            {
                _numDmsGamesCompleted = value;
                PlayerPrefs.SetInt("PushApprovalState.NumDmsGamesCompleted", value);
            }
        }
        public int NumTournamentGamesCompleted
        {
            get { return _numTournamentGamesCompleted; }
            set
            {
                _numTournamentGamesCompleted = value;
                PlayerPrefs.SetInt("PushApprovalState.NumTournamentGamesCompleted", value);
            }
        }
        public int NumGamesWon { 
            get { return _numGamesWon; }
            set
            {
                _numGamesWon = value;
                PlayerPrefs.SetInt("PushApprovalState.NumGamesWon", value);
            } 
        }
        public int NumPurchases
        {
            get { return _numPurchases; }
            set
            {
                _numPurchases = value;
                PlayerPrefs.SetInt("PushApprovalState.NumPurchases", value);
            } 
        }
    }
}
