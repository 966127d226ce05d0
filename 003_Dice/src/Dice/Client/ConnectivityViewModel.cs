/*
 * Turns connectivity events into view triggers, raising ConnectivityLost or ConnectivityRegained
 * only when the state actually flips. Repeated events with the same value raise nothing, and the
 * first offline event raises ConnectivityLost.
 */
using TorneVik.Client.Services;
using UnityEngine;

namespace Dice.Client
{
    public class ConnectivityViewModel : RentaFen.ViewModel
    {
        public string ReconnectingStatusText
        {
            get
            {
                return string.Empty;
            }
        }

        protected override void Start()
        {
            base.Start();

            DomainEvents.RegisterDomainEventHandler((ConnectivityChangedEvent evt) =>
                {
                    if (evt.IsOnline)
                    {
                        if (!isOnline)
                        {
                            RaiseTrigger("ConnectivityRegained");
                        }
                    }
                    else if (isOnline)
                    {
                        RaiseTrigger("ConnectivityLost");
                    }

                    isOnline = evt.IsOnline;
                });
        }

        /// <summary>
        /// Starts as true, so a first online event raises no trigger.
        /// </summary>
        private bool isOnline = true;

    }
}
