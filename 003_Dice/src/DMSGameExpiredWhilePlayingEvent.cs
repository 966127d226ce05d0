/*
 * Empty domain event; its type alone is the signal, and it carries no data.
 */
using TorneVik.Common;
using Dice.Client.Modules.Game;

public class DMSGameExpiredWhilePlayingEvent : IDomainEvent { }
