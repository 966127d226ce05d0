using System;
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Client.Services;
using TorneVik.Common;

/// <summary>
/// A tournament as the client keeps it: the server's model plus when it was last fetched.
/// </summary>
[ProtoContract]
public class ClientTournamentDto : TournamentModel
{
    public ClientTournamentDto()
    {
    }

    public ClientTournamentDto(Response<TournamentModel> response) : this(response.Data)
    {
    }

    public ClientTournamentDto(TournamentModel model)
    {
        TournamentMetadata = model.TournamentMetadata;
        LeaderboardId = model.LeaderboardId;
        Standings = model.Standings;
        PlayerData = model.PlayerData;
        BuddiesLeaderboardId = model.BuddiesLeaderboardId;
    }

    [ProtoMember(101)]
    public DateTime LastUpdated { get; set; }

    [ProtoMember(102)]
    public List<string> GrandPrizeStrings { get; set; }

    public List<TournamentRankStanding> TournamentLeaders
    {
        get { return Standings; }
    }

    /// <summary>
    /// Open for entries now: it has started and its last entry time has not passed.
    /// </summary>
    public bool IsEnterable
    {
        get
        {
            var now = NetworkService.ApproximateServerTime;
            return TournamentMetadata.Start <= now && (TournamentMetadata.LastEntry == null || now < TournamentMetadata.LastEntry.Value);
        }
    }

    public bool IsFinalized()
    {
        return TournamentMetadata.Status == TournamentStatus.Final;
    }

    public bool IsFreeDaily()
    {
        return TournamentMetadata.Type == TournamentType.FreeDaily;
    }

    public void SetLastUpdate(DateTime time)
    {
        LastUpdated = time;
    }
}
