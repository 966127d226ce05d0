/*
 * Does the same job as LocalizeText for a TextMeshProUGUI: it looks up the configured key on Start
 * and again on each LocalizationsUpdatedEvent, and unregisters in OnDestroy.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using TMPro;
using TorneVik.Client.Services;
using TorneVik.Common;

namespace Dice.Client.Modules.Localization
{
    public class LocalizeTextMeshPro : MonoBehaviour
    {

        [SerializeField]
		private string localizationKey;
		[SerializeField]
		private string localizationContext;
		public string LocalizationKey
		{
			get { return localizationKey; }
			set { localizationKey = value; }
		}
		public string LocalizationContext
		{
			get { return localizationContext; }
			set { localizationContext = value; }
		}

		private TextMeshProUGUI _text;
		private IDomainEventHandler<LocalizationsUpdatedEvent> _localizationsUpdatedHandler;

		void Start() {
			_text = GetComponent<TextMeshProUGUI>();
			UpdateText();
			_localizationsUpdatedHandler = DomainEvents.RegisterDomainEventHandler<LocalizationsUpdatedEvent>(_ => UpdateText());
		}

		void OnDestroy() {
			DomainEvents.UnregisterDomainEventHandler(_localizationsUpdatedHandler);
		}

		void UpdateText() {
			if (string.IsNullOrEmpty(localizationKey)) {
				Debug.LogWarning("LocalizeTextMeshPro component has no key! Fix it or remove it!", this);
				return;
			}
			if (_text == null) {
				Debug.LogWarning("LocalizeTextMeshPro component doesn't have a TextMeshProUGUI component attached.", this);
				return;
			}
			string value = null;
			value = LocalizationManager.GetString(localizationKey, _text.text, localizationContext);
			// Unlike LocalizeText, a null or empty result leaves the authored text as it is. So a
			// missing key with no context keeps the text already shown instead of blanking it.
			if (!string.IsNullOrEmpty(value)) {
				_text.text = value;
			}

		}
    }
}
