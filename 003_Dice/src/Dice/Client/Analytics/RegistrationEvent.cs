/*
 * Analytics domain event for a sign-in or sign-up attempt, recording the method used, the email
 * and any error text.
 */
using System;
using TorneVik.Common;

namespace Dice.Client.Analytics
{
    public class RegistrationEvent : IDomainEvent
    {
        public enum RegistrationType
        {
            Facebook,
            Google,
            Email,
            Guest,
            AutoLogin
        }
        public String Email { get; set; }
        public RegistrationType Type { get; set; }
        public String Error { get; set; }
    }
}
