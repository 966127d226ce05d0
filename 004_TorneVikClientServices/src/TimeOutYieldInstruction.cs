/*
 * A Unity yield instruction that waits on a UnityWebRequest until the request is done or until no
 * bytes have moved in either direction for the timeout. It measures stalls, not total time, so a
 * slow transfer that keeps making progress never times out. TotalTime reports the time since
 * construction.
 */
using UnityEngine;
using UnityEngine.Experimental.Networking;

namespace TorneVik.Client.Services
{
	public class TimeOutYieldInstruction: CustomYieldInstruction
	{
	    private readonly float _networkTimeoutSeconds;
	    private readonly UnityWebRequest _unityWebRequest;
	    private readonly float _startTime;
	    private float _lastByteTime;
	    private ulong _uploadedBytes;
	    private ulong _downloadedBytes;

	    public TimeOutYieldInstruction(UnityWebRequest unityWebRequest, float networkTimeoutSeconds)
	    {
	        _unityWebRequest = unityWebRequest;
	        _networkTimeoutSeconds = networkTimeoutSeconds;
	        // Unscaled time is used, so timeScale changes do not stretch or freeze the timeout.
	        _lastByteTime = Time.unscaledTime;
	        _startTime = Time.unscaledTime;
	    }

	    public float TotalTime => Time.unscaledTime - _startTime;

	    public override bool keepWaiting
		{
			get
			{
			    if (_unityWebRequest.isDone)
			    {
			        // Returns before TimedOut is updated, so a request that finishes keeps the
			        // last computed value, false unless it had already stalled.
			        return false;
			    }

                var uploadedBytes = _unityWebRequest.uploadedBytes;
                if (uploadedBytes != _uploadedBytes)
				{
				    _uploadedBytes = uploadedBytes;
					_lastByteTime = Time.unscaledTime;
				}

			    var downloadedBytes = _unityWebRequest.downloadedBytes;
                if (downloadedBytes != _downloadedBytes)
				{
				    _downloadedBytes = downloadedBytes;
					_lastByteTime = Time.unscaledTime;
				}

			    // For example, with a timeout of 10 and the last byte change at t=3, at t=13
			    // TimedOut becomes true and waiting stops.
			    TimedOut = (Time.unscaledTime - _lastByteTime >= _networkTimeoutSeconds);

				return !TimedOut;
			}
		}

	    public bool TimedOut { get; private set; }
    }
}
