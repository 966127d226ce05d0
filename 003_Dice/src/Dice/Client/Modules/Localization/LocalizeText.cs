/*
 * Keeps a UI Text showing the translation for a configured key and context. Start looks the key up
 * once, then repeats the lookup on each LocalizationsUpdatedEvent until OnDestroy unregisters the
 * handler. A missing key or a missing Text component only logs a warning.
 */
using UnityEngine;
using UnityEngine.UI;
using TorneVik.Client.Services;
using TorneVik.Common;

namespace Dice.Client.Modules.Localization
{
    public class LocalizeText : MonoBehaviour
    {
        [SerializeField]
        private string localizationKey;
        [SerializeField]
        private string localizationContext;
        private IDomainEventHandler<LocalizationsUpdatedEvent> _localizationsUpdatedHandler;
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

        private Text _text;

        void Start()
        {
            _text = GetComponent<Text>();
            UpdateText();
            _localizationsUpdatedHandler = DomainEvents.RegisterDomainEventHandler<LocalizationsUpdatedEvent>(_ => UpdateText());
        }

        void OnDestroy()
        {
            DomainEvents.UnregisterDomainEventHandler(_localizationsUpdatedHandler);
        }

        void UpdateText()
        {
            if (string.IsNullOrEmpty(localizationKey))
            {
                Debug.LogWarning("LocalizeText component has no key! Fix it or remove it!", this);
                return;
            }
            if (_text == null)
            {
                Debug.LogWarning("LocalizeText component doesn't have a UI.Text component attached.", this);
                return;
            }
            // The Text's current content is passed as the English default. When the key is missing
            // and a context is set, that content is stored and shown. With no context, a missing
            // key returns null and null is assigned to the text. On later refreshes the default is
            // whatever is shown at that moment.
            _text.text = LocalizationManager.GetString(localizationKey, _text.text, localizationContext);

        }
    }
}
