/*
 * Times each request sent through NetworkService by listening to its start and finish events. It
 * logs the method name, seconds elapsed and payload length to the Unity console and, if asked, to
 * a tab-separated file in the HOME directory. Start handlers store a MonitoredNetworkRequest under
 * the request's id in a shared static dictionary. Finish handlers look it up by id, report it and
 * remove it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.IO;

using TorneVik.Client.Services;

namespace Dice.Client
{
    /// <summary>
    /// This class provides simple logging and request timing for network calls made through
    /// the INetworkService in the app. It's important to note that this does not necessarily 
    /// monitor calls made outside the NetworkService.
    /// </summary>
    public class SimpleHttpMonitor
    {
        /// <summary>
        /// Pairs a request with the local time it started; Elapsed is recomputed from DateTime.Now
        /// on every read, so the console and file values can differ slightly.
        /// </summary>
        public class MonitoredNetworkRequest
        {
            internal MonitoredNetworkRequest(NetworkRequest request)
            {
                Request = request;
                StartTime = DateTime.Now;
            }

            internal NetworkRequest Request { get; set; }
            internal DateTime StartTime { get; private set; }
            internal double Elapsed
            {
                get
                {
                    return DateTime.Now.Subtract(StartTime).TotalSeconds;
                }
            }
        }

        /// <summary>
        /// Shared by all handlers; a second start with the same id overwrites the earlier entry.
        /// </summary>
        private static Dictionary<string, MonitoredNetworkRequest> _timers = new Dictionary<string, MonitoredNetworkRequest>();
        private static readonly string _logFilename = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "RequestsLog.tsv");

        public static void Install(bool logToFile = false)
        {
            if(logToFile)
            {
                // Each Install call with file logging on starts a fresh file with a header row.
                if (File.Exists(_logFilename))
                    File.Delete(_logFilename);
                File.AppendAllText(_logFilename, "Route\tRoundtrip Time\tBytes Received\n");
            }

            NetworkService.NetworkRequestStarted += (args) =>
            {
                _timers[args.Request.Id] = new MonitoredNetworkRequest(args.Request);
            };

            NetworkService.NetworkRequestFinished += (args) =>
            {
                MonitoredNetworkRequest request = null;

                // A finish with no recorded start only warns and reports nothing.
                if (!_timers.TryGetValue(args.RequestId, out request))
                {
                    Debug.LogWarning("Failed to find timer for NewRelic HTTP request, won't be able to track...");
                    return;
                }

                var message = string.Format("HTTP MONITOR: Request {0} completed in {1:n2} seconds receiving {2:n0} bytes",
                    request.Request.MethodName, request.Elapsed, args.PayloadLength);

                Debug.Log(message);

                if(logToFile)
                    File.AppendAllText(_logFilename, string.Format("{0}\t{1:n2}\t{2:n0}\n", request.Request.MethodName, request.Elapsed, args.PayloadLength));

                // Removed after reporting so the dictionary holds only requests still in flight.
                _timers.Remove(args.RequestId);
            };
        }
    }
}
