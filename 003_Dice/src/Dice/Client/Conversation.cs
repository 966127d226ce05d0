/*
 * Holds the chat between the current user and a game's opponent, with one shared instance per game
 * id from GetForGame. Messages are sorted by creation date when received, and a set of ids filters
 * out duplicates. Each change after construction raises ChatMessagesReceivedEvent for the game.
 * Loading, sending and clearing use requests built by DiceNetworkRequestFactory and queued on
 * NetworkService, and their results are applied in the callbacks. A push about a new message for
 * the game triggers an incremental download.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Networking;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;
using MessageCreateRequest = TorneVik.Dice.Common.MessageCreateRequest;

namespace Dice.Client
{
    public class Conversation
    {
        /// <summary>
        /// Returns the cached conversation for the game or creates one. messages is used only on
        /// creation and ignored for an existing conversation.
        /// </summary>
        public static Conversation GetForGame(Game game, IList<MessageDto> messages = null)
        {
            Conversation conversation = null;
            if (!_conversations.TryGetValue(game.GameId, out conversation))
            {
                conversation = new Conversation(game, messages);
                _conversations[game.GameId] = conversation;
            }
            
            return conversation;
        }
        
        /// <summary>
        /// Without an opponent player, the recipient id stays 0 and the opponent name stays null.
        /// </summary>
        private Conversation(Game game, IList<MessageDto> messages = null)
        {
            this._existingMessageIds = new HashSet<long>();
            this._gameId = game.GameId;
            if (game.OpponentPlayer != null)
            {
                this._recipientId = game.OpponentPlayer.UserId;
                this._opponentName = game.OpponentPlayer.DisplayName;
            }

            // Copies the given list into a new one, so later changes to the caller's list don't
            // reach this conversation.
            _messages = messages == null ? new List<MessageDto>() : new List<MessageDto>(messages);
            foreach (var message in _messages)
            {
                _existingMessageIds.Add(message.MessageId);
            }
            
            // Each new conversation registers its own handler; a new-message push for this game
            // fetches messages newer than the latest one held.
            TorneVik.Client.Services.DomainEvents.RegisterDomainEventHandler<PushMessageReceivedEvent>(evt =>
            {
                if (evt.Message.Type == PushMessageType.MessageNew && evt.Message.GameId == this._gameId)
                {
                    DownloadMessages();
                }
            });
        }

        public List<MessageDto> Messages
        {
            get { return _messages; }
        }

        /// <summary>
        /// Passing beforeDate fetches older messages. Otherwise the request asks for messages after
        /// the id of the newest held message, or for all messages when none are held. Null
        /// responses and errors are logged, non-empty results are merged through ReceiveMessages,
        /// and onComplete runs in every case.
        /// </summary>
        public void DownloadMessages(DateTime? beforeDate = null, Action onComplete = null)
        {
            var request = new MessageConversationRequest()
            {
                GameId = _gameId,
                SenderUserId = Singleton<UserService>.Instance.User.Id,
                RecipientUserId = _recipientId
            };

            if (beforeDate != null)
            {
                request.BeforeDate = beforeDate;
            }
            else
            {
                if (MostRecentMessage != null)
                {
                    request.AfterId = MostRecentMessage.MessageId;
                }
            }

            var networkRequest = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetMessage(_gameId, request, response =>
            {
                if (response == null)
                {
                    Debug.LogError("Null response for chat GetMessages request");
                }
                else if (response.Error != null)
                {
                    Debug.LogWarning("Could not get messages: " + response.Error);
                }
                else if (response.Data.Messages.NullSafeCount() > 0)
                {
                    ReceiveMessages(response.Data.Messages);
                }

                if (onComplete != null)
                {
                    onComplete();
                }
            });

            NetworkService.QueueNetworkRequest(networkRequest);
        }
        
        /// <summary>
        /// Adds only messages whose id isn't held yet: receiving ids 5 and 6 while 5 is held adds
        /// just 6. If anything was added, the list is re-sorted oldest first, which
        /// MostRecentMessage and OldestMessage rely on, and one event is raised.
        /// </summary>
        public void ReceiveMessages(IList<MessageDto> newMessages)
        {
            var addedMessages = false;
            foreach (var message in newMessages)
            {
                if (!_existingMessageIds.Contains(message.MessageId))
                {
                    this._messages.Add(message);
                    this._existingMessageIds.Add(message.MessageId);
                    addedMessages = true;
                }
            }

            if (addedMessages)
            {
                this._messages.Sort((m1, m2) => DateTime.Compare(m1.CreatedDate, m2.CreatedDate));
                DomainEvents.Raise(new ChatMessagesReceivedEvent() { GameId = this._gameId });
            }
        }
        
        /// <summary>
        /// The message returned by the server is appended and its id recorded, so a later download
        /// of the same id skips it. onComplete gets the response's error.
        /// </summary>
        public void SendMessage(string content, Action<Error> onComplete = null)
        {
            Conversation.SendMessage(this._gameId, this._recipientId, content, (err, dto) =>
            {
                if (dto != null)
                {
                    this._messages.Add(dto);
                    this._existingMessageIds.Add(dto.MessageId);
                    DomainEvents.Raise(new ChatMessagesReceivedEvent() { GameId = this._gameId });
                }

                if (onComplete != null)
                {
                    onComplete(err);
                }
            });
        }

        /// <summary>
        /// Asks the server to clear messages up to the approximate current server time, with an
        /// unread count of 0. Only on success are the local list and id set emptied and an event
        /// raised; onComplete runs either way.
        /// </summary>
        public void ClearMessages(Action onComplete = null)
        {
            var request = new MessagesUpdateRequest()
            {
                GameId = this._gameId,
                RecipientId = _recipientId,
                Cutoff = NetworkService.ApproximateServerTime,
                UnreadCount = (int?)0
            };

            var networkRequest = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().ClearMessages(this._gameId, request, (response) =>
            {
                if (response.Error != null)
                {
                    Debug.LogWarning("Could not clear messages: " + response.Error);
                }
                else
                {
                    this._messages.Clear();
                    this._existingMessageIds.Clear();
                    DomainEvents.Raise(new ChatMessagesReceivedEvent() { GameId = this._gameId });
                }

                if (onComplete != null)
                {
                    onComplete();
                }
            });

            NetworkService.QueueNetworkRequest(networkRequest);
        }

        /// <summary>
        /// Blocks by the opponent's display name, which is null when the game had no opponent
        /// player.
        /// </summary>
        public void BlockUser()
        {
            var blockedThings = CommonServiceFactory.GetService<BlockedManager>();
            blockedThings.BlockBuddy(_opponentName);
        }

        /// <summary>
        /// Falls back to the current local time when there are no messages; OldestMessageTime does
        /// the same.
        /// </summary>
        public DateTime MostRecentMessageTime
        {
            get
            {
                if (MostRecentMessage == null)
                {
                    return DateTime.Now;
                }

                return MostRecentMessage.CreatedDate;
            }
        }

        public DateTime OldestMessageTime
        {
            get
            {
                if (OldestMessage == null)
                {
                    return DateTime.Now;
                }

                return OldestMessage.CreatedDate;
            }
        }

        /// <summary>
        /// The last element, which is the newest because ReceiveMessages sorts oldest first.
        /// </summary>
        public MessageDto MostRecentMessage
        {
            get
            {
                MessageDto recentMessage = null;
                if (_messages.NullSafeCount() > 0)
                {
                    recentMessage = _messages[_messages.Count - 1];
                }

                return recentMessage;
            }
        }

        public MessageDto OldestMessage
        {
            get
            {
                MessageDto oldestMessage = null;
                if (_messages.NullSafeCount() > 0)
                {
                    oldestMessage = _messages[0];
                }

                return oldestMessage;
            }
        }
        
        /// <summary>
        /// Builds the create request with the current user as sender and queues it. Errors are
        /// logged, and onComplete receives the response's error and data.
        /// </summary>
        public static void SendMessage(string gameId, int recipientPlayerId, string content, Action<Error, MessageDto> onComplete = null)
        {
            var request = new MessageCreateRequest()
            {
                GameId = gameId,
                SenderPlayerId = Singleton<UserService>.Instance.User.Id,
                RecipientPlayerId = recipientPlayerId,
                Message = content
            };

            var networkRequest = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().SendMessage(gameId, request, (response) =>
            {
                if (response.Error != null)
                {
                    Debug.LogWarning("Could not send message: " + response.Error);
                }

                if (onComplete != null)
                {
                    onComplete(response.Error, response.Data);
                }
            });

            NetworkService.QueueNetworkRequest(networkRequest);
        }

        /// <summary>
        /// Conversations by game id; shown code only ever adds entries.
        /// </summary>
        private static Dictionary<string, Conversation> _conversations = new Dictionary<string, Conversation>();
        private List<MessageDto> _messages;
        private string _gameId;
        private int _recipientId;
        private string _opponentName;
        /// <summary>
        /// Ids of the held messages, kept in step with _messages for duplicate checks.
        /// </summary>
        private HashSet<long> _existingMessageIds;
    }
}
