/*
 * Compares Input.deviceOrientation with the stored value every frame and, when they differ, stores
 * the new value and calls OnOrientationChanged with it. The value it replaces is kept in
 * PreviousDeviceOrientation. The component registers itself with CommonServiceFactory in Awake and
 * offers a console command that fires the callback for a chosen orientation.
 */
using System;
using Dice.Client;
using Opencoding.CommandHandlerSystem;
using UnityEngine;
using TorneVik.Common;

[RegisteredSingleton(null, "DiceUXV5")]
public class OrientationListener : MonoBehaviour 
{
	DeviceOrientation _deviceOrientation;
	
	public DeviceOrientation DeviceOrientation
	{
		get { return _deviceOrientation; }
		// Every assignment first copies the current value into PreviousDeviceOrientation.
		private set
		{
			PreviousDeviceOrientation = DeviceOrientation;
			_deviceOrientation = value;
		}
	}

	public DeviceOrientation PreviousDeviceOrientation { get; private set; }

	public Action<DeviceOrientation> OnOrientationChanged { get; set; }

	void Awake()
	{
		CommonServiceFactory.Register<OrientationListener>(this);
	}

	void Start()
	{
		PreviousDeviceOrientation = Input.deviceOrientation;
		DeviceOrientation = Input.deviceOrientation;
	}

	void Update()
	{
		if (DeviceOrientation != Input.deviceOrientation)
		{
			DeviceOrientation = Input.deviceOrientation;
			if (OnOrientationChanged != null)
			{
				OnOrientationChanged(DeviceOrientation);
			}
		}
	}

    [CommandHandler(Name = "orientationCallback", Description = "Triggers the orientation change callback.  0 for portrait, 1 for landscapeLeft")]
    public void OrientationChangeCallback(int i)
    {
        // Only 0 (Portrait) and 1 (LandscapeLeft) are accepted. The callback fires without
        // changing DeviceOrientation, so Update's comparison with the real device value is
        // unaffected.
        if (i < 0 || i > 1)
        {
            return;
        }

        var orientation = DeviceOrientation.Portrait;
        switch (i)
        {
            case 0:
                orientation = DeviceOrientation.Portrait;
                break;
            case 1:
                orientation = DeviceOrientation.LandscapeLeft;
                break;
        }

        if (OnOrientationChanged != null)
        {
            OnOrientationChanged(orientation);
        }
    }
}
