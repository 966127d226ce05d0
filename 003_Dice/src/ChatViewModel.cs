/*
 * Drives the chat screen for one Game's conversation. Start subscribes two domain-event handlers,
 * and OnDestroy unregisters them. A chat-received event refreshes the bindings, and a new-message
 * push for this game downloads messages. OnWillTransitionIn downloads messages and refreshes when
 * done, so Game must be set before the view is shown. The typed text is mirrored into the TMP
 * input field found among the children.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using RentaFen;
using TorneVik.Common;
using TorneVik.Client.Services;
using TorneVik.Dice.Common;
using Dice.Client;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using UnityEngine.UI;
using System.Linq;

public class ChatViewModel : ViewModel
{
    private string _message;
    private TMP_InputField _inputTextField;
    private IDomainEventHandler<ChatMessagesReceivedEvent> _chatReceivedHandler;
    private IDomainEventHandler<PushMessageReceivedEvent> _pushReceivedHandler;

    public ChatViewModel()
    {
    }

    public Game Game
    {
        get;
        set;
    }

    protected override void Start()
    {
        base.Start();

        _chatReceivedHandler = DomainEvents.RegisterDomainEventHandler<ChatMessagesReceivedEvent>(
            evt =>
                {
                    // Refreshes only while a game is set and the view is active and visible. A
                    // hidden view gets messages through the download in its next
                    // OnWillTransitionIn.
                    if (Game != null && isActiveAndEnabled && IsVisible)
                    {
                        RaisePropertyChanged();
                    }
                });

        _pushReceivedHandler = DomainEvents.RegisterDomainEventHandler<PushMessageReceivedEvent>(
            evt =>
                {
                    // Ignores pushes of other types, pushes for other games, and pushes that
                    // arrive while the view is not shown.
                    if(evt.Message.Type == PushMessageType.MessageNew && Game != null && evt.Message.GameId == Game.GameId && isActiveAndEnabled && IsVisible)
                    {
                        Game.Conversation.DownloadMessages();
                    }
                });

        _inputTextField = GetComponentInChildren<TMP_InputField>();
        // A missing field is only logged; UserMessage and Send then skip writing to it.
        if (_inputTextField == null)
        {
            Debug.LogWarning("Chat View did not find an Input field", this);
        }
    }
    
    protected override void OnDestroy()
    {
        base.OnDestroy();

        DomainEvents.UnregisterDomainEventHandler(_chatReceivedHandler);
        DomainEvents.UnregisterDomainEventHandler(_pushReceivedHandler);
    }

    public override void OnWillTransitionIn()
    {
        base.OnWillTransitionIn();
        // Download messages, and refresh the view once they have been downloaded.
        Game.Conversation.DownloadMessages(null, () => RaisePropertyChanged());
    }
   
    public string UserMessage
    {
       get { return _message; }
        set {
            _message = value;
            if(_inputTextField != null) {
                _inputTextField.text = _message;
            }
            RaisePropertyChanged("UserMessage", UserMessage);
        }
    }

    private string GetChatRoomName()
    {
       string chatTitle = null;
       if(Game != null)
       {
            string name = Game.OpponentPlayer.DisplayName;
           chatTitle = String.Format(LocalizationManager.GetString("ChatTitlev2", "Chat with {0}", "Shown in header of chat view"), name);
       }
       return chatTitle;    
    }

    public string Title
    {
        get  { return    Game != null ? GetChatRoomName() : null; }
    }

    public IEnumerable<MessageDto> Messages
    {
        get
        {
            // Copies the messages into a list before yielding, so the enumeration walks a snapshot
            // taken when it starts.
            List<MessageDto> list = Game.Conversation.Messages.ToList();
            foreach (var entry in list)
            {
                yield return entry;
            }
        }
    }

	public string Timestamp {
		get {
			// Formats the newest message time in local time: day, short month, four-digit year,
			// then 12-hour time with an AM/PM marker.
			return (Game != null && Game.Conversation != null && Game.Conversation.MostRecentMessage != null) ? Game.Conversation.MostRecentMessageTime.ToLocalTime().ToString("dd MMM yyyy h:mm tt") : null;
		}
	}

    public void BlockUser()
    {
        if(Game != null && Game.OpponentPlayer != null)
        {
            // Block runs only after the user confirms, and cancel has no callback.
            BlockUserDialogViewModel.ShowDialog(Game.OpponentPlayer.DisplayName, Block);
        }
    }

    public void Block()
    {
        if(Game != null && Game.OpponentPlayer != null)
        {
            // Blocks by display name, the same kind of value AddBlockedBuddyViewModel passes.
            CommonServiceFactory.GetService<BlockedManager>().BlockBuddy(Game.OpponentPlayer.DisplayName);
        }
    }

	public void CloseChat()
	{
		CommonServiceFactory.GetService<RootViewStack>().Pop();
	}

	public void LoadEarlierMessages()
	{
		if(Game != null && Game.Conversation != null)
		{
			// Passes OldestMessageTime in the argument slot where OnWillTransitionIn passes null.
			Game.Conversation.DownloadMessages(Game.Conversation.OldestMessageTime);
		}
	}

    public void ClearMessages()
    {
        if(Game != null && Game.Conversation != null)
        {
            Game.Conversation.ClearMessages();
        }
    }
    public void Send()
    {
        // Whitespace-only text is not sent: "   " trims to length 0, so nothing happens.
        if(Game != null && Game.Conversation != null && !String.IsNullOrEmpty(UserMessage) && UserMessage.Trim().Length > 0)
        {
            Game.Conversation.SendMessage(UserMessage);
            if (_inputTextField != null)
            {
                _inputTextField.text = string.Empty;
            }
            // Clearing through the setter also raises the UserMessage change.
            UserMessage = string.Empty;
            RaisePropertyChanged("Messages", Messages);
        }
    }

}
