/*
 * Carries an alert kind plus a free-form dictionary, and both can be changed after construction.
 * The dictionary reference is stored as passed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TorneVik.Common;
using TorneVik.Client.Services;

public class CustomAlertPayload
{
	public enum AlertType
	{
		Default,
		GiftForfeit,
		ContextualPrompt
	}

	public CustomAlertPayload( AlertType type, Dictionary<string, object> data )
	{
		Type = type;
		Data = data;
	}

	public AlertType Type { get; set; }

	public Dictionary<string, object> Data { get; set; }
}
