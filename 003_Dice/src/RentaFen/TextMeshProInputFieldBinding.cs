/*
 * Two-way binding for a TMP_InputField. Incoming values are formatted into the field. Edits flow
 * back through SendValue on every change, at end of edit, and on CommitChanges.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace RentaFen
{
	[RequireComponent(typeof(TMP_InputField))]
	public class TextMeshProInputFieldBinding : PropertyBinding
	{
		public string format;

		private TMP_InputField field;

		[SerializeField]
		private string _endEditMethod;

		protected override void Start()
		{
			field = GetComponent<TMP_InputField>();
			// At end of edit, the field's text is pushed first. Then, if a method name is set, it
			// is sent up the hierarchy; a missing receiver causes no error.
			field.onEndEdit.AddListener((string d)=>{
				SendValue(field.text);
				if(!string.IsNullOrEmpty(_endEditMethod))
					SendMessageUpwards(_endEditMethod, SendMessageOptions.DontRequireReceiver);
			});
			// Sends the whole current text on every keystroke, not the changed part.
			field.onValueChanged.AddListener((string d)=>{SendValue(field.text);});
			base.Start();
		}

		/// <summary>
		/// With format "F2", the value 3.14159 becomes "3.14". With no format, ToString is used,
		/// and null gives an empty field.
		/// </summary>
		protected override void ReceiveValue(object val) {
			var modifiedVal = string.Empty;
			if(val != null) {
				//Format
				if (!string.IsNullOrEmpty(format))
	                modifiedVal = string.Format("{0:" + format + "}", val);
	            else
	                modifiedVal = val.ToString();
	        }

			//Apply!
			field.text = modifiedVal;
		}
		
		/// <summary>
		/// Pushes the field's current text after the base commit, so a pending edit is not lost
		/// when a page commits.
		/// </summary>
		public override void CommitChanges()
		{
			base.CommitChanges();
			
			SendValue(field.text);
		}
	}
}
