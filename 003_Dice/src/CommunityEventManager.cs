using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Dice.Client;
using Dice.Client.Modules.DownloadableContent;
using Dice.Client.Modules.Economy;
using Dice.Client.Modules.Networking;
using TorneVik.Client.Services;
using Newtonsoft.Json;
using TorneVik.Common;
using UnityEngine;

/// <summary>
/// The community events running now, fetched when the user logs in, with each event's downloaded
/// images. "CommunityEvents" is raised when the events or an event's images arrive.
/// </summary>
[RegisteredSingleton]
public class CommunityEventManager : PropertyNotifyingMonoBehaviour
{
    private const string LastSeenProgressKey = "CommunityEvent.LastSeenProgress.";

    private List<CommunityEventModel> _events = new List<CommunityEventModel>();
    private readonly Dictionary<string, CommunityEventContent> _contents = new Dictionary<string, CommunityEventContent>();

    public bool CommunityEventsReady { get; private set; }

    public CommunityEventModel CurrentEvent { get; private set; }

    public IEnumerable<CommunityEventModel> CommunityEvents
    {
        get { return _events; }
    }

    public bool HasCommunityEvents
    {
        get { return CurrentEvent != null; }
    }

    private void Awake()
    {
        CommonServiceFactory.Register(this);
        DomainEvents.RegisterDomainEventHandler<UserLoggedInEvent>(evt => FetchEvents());
    }

    /// <summary>
    /// A session read back at start raises no log-in, so the events are fetched once the
    /// inventory is loaded too.
    /// </summary>
    private IEnumerator Start()
    {
        var inventoryManager = CommonServiceFactory.GetService<InventoryManager>();
        yield return new WaitUntil(() => inventoryManager.IsLoaded);
        FetchEvents();
    }

    private void FetchEvents()
    {
        NetworkService.QueueNetworkRequest(CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetCommunityEvents(response =>
        {
            if (response.Error == null && response.Data != null && response.Data.Events != null)
            {
                _events = response.Data.Events;
                CurrentEvent = _events.Find(evt => evt.EndDate > NetworkService.ApproximateServerTime);
                foreach (var evt in _events)
                {
                    var key = evt.Key;
                    StartCoroutine(CommonServiceFactory.GetService<CommodityAssetManager>().GetCommunityImages(key, images =>
                    {
                        if (images != null)
                        {
                            LoadEventColors(key, colors =>
                            {
                                _contents[key] = new CommunityEventContent(images, colors);
                                RaisePropertyChanged("CommunityEvents");
                            });
                        }
                    }));
                }
            }
            CommunityEventsReady = true;
            RaisePropertyChanged("CommunityEvents");
        }));
    }

    /// <summary>
    /// Null colours when the event's content has no colour file.
    /// </summary>
    private void LoadEventColors(string key, Action<Dictionary<string, string>> handler)
    {
        var dlcManager = CommonServiceFactory.GetService<DownloadableContentManager>();
        dlcManager.GetContentData(dlcManager.GetContentManifestItem("CommunityEvent>" + key), CommunityEventContentStrings.ColorSettings, data =>
            handler(data == null ? null : JsonConvert.DeserializeObject<Dictionary<string, string>>(Encoding.UTF8.GetString(data))));
    }

    public CommunityEventModel GetEvent(string key)
    {
        return _events.Find(evt => evt.Key == key);
    }

    /// <summary>
    /// Null until the event's images have downloaded.
    /// </summary>
    public CommunityEventContent GetEventContent(string key)
    {
        CommunityEventContent content;
        return _contents.TryGetValue(key, out content) ? content : null;
    }

    /// <summary>
    /// The player's event points when they last looked at the event, so the screen can animate
    /// what was earned since.
    /// </summary>
    public int GetLastSeenPersonalProgress(string key)
    {
        return PlayerPrefs.GetInt(LastSeenProgressKey + key, 0);
    }

    public void SetLastSeenCommunityProgress(string key, int points)
    {
        PlayerPrefs.SetInt(LastSeenProgressKey + key, points);
    }

    public void OpenCommunityEventDetails(CommunityEventModel communityEvent)
    {
        CurrentEvent = communityEvent;
        CommonServiceFactory.GetService<RootViewStack>().Push(CommonServiceFactory.GetService<Views>().CommunityEventView, false, true);
    }
}
