/*
 * Sets the attached Image's sprite to one chosen for the current language. The sprite is loaded
 * from Resources by a name built from a format string, with the language code replacing {0}. Start
 * applies the sprite once and then listens for LocalizationsUpdatedEvent, so later language
 * changes or remote overrides repeat the swap. OnDestroy removes that listener.
 */
using UnityEngine;
using UnityEngine.UI;
using TorneVik.Client.Services;
using TorneVik.Common;

namespace Dice.Client.Modules.Localization
{
    [RequireComponent(typeof(Image))]
    public class LocalizeImage : MonoBehaviour
    {
        [SerializeField][Tooltip("Format of the image name. All the related images must contain the language code and be placed in a Resource folder. Add {0} for the language code placeholder.")]
        private string imageNameFormat;
        public string ImageNameFormat { get { return imageNameFormat; } }
        [SerializeField]
        private Sprite DefaultImage = null;
        private IDomainEventHandler<LocalizationsUpdatedEvent> _localizationsUpdatedHandler;

        void Start()
        {
            UpdateImage();
            // The handle is kept so OnDestroy can unregister it; without that, the handler would
            // keep calling UpdateImage on a destroyed component.
            _localizationsUpdatedHandler = DomainEvents.RegisterDomainEventHandler<LocalizationsUpdatedEvent>(_ => UpdateImage());
        }

        void OnDestroy()
        {
            DomainEvents.UnregisterDomainEventHandler(_localizationsUpdatedHandler);
        }

        void UpdateImage()
        {
            // For example, the format "flag_{0}" with language "de" loads the resource "flag_de".
            var imageName = string.Format(imageNameFormat, LocalizationManager.CurrentLanguageCode);
            var texture = Resources.Load<Sprite>(imageName);
            if(texture!= null)
            {
                GetComponent<Image>().sprite = texture;
            }
            else
            {
                Debug.LogWarning("Image named " + imageName + " not found");
                // fallback to the default localized image
                GetComponent<Image>().sprite = DefaultImage;
            }
        }
    }
}
