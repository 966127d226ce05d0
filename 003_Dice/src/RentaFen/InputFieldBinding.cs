/*
 * Two-way binding for an InputField. Bound values are shown as text, and the text is sent back
 * when editing ends or when changes are committed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace RentaFen
{
	[RequireComponent(typeof(InputField))]
	public class InputFieldBinding : PropertyBinding
	{
		public string format;
		InputField field;

		protected override void Start()
		{
			field = GetComponent<InputField>();

			field.onEndEdit.AddListener(delegate
			{
				SendValue(field.text);
			});

			base.Start();
		}

		protected override void ReceiveValue(object val)
		{
			string value = string.Empty;

			if (val != null)
			{
				if (!String.IsNullOrEmpty(format))
				{
					// format is a .NET format string placed into a composite pattern, so "F2"
					// shows 3.14159 as 3.14. A null value shows empty text.
					value = string.Format("{0:" + format + "}", val);
				}
				else
				{
					value = val.ToString();
				}
			}

			field.text = value;
		}

		public override void CommitChanges()
		{
			base.CommitChanges();

			SendValue(field.text);
		}
	}
}
