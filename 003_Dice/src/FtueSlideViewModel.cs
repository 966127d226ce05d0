/*
 * Presents one lesson slide. SetData stores the slide model. If the slide has an image URL, Start
 * requests the sprite from TextureManager. When it arrives, both the image and its color are
 * raised, and the color switches from zero alpha to full alpha, keeping the image invisible until
 * it has loaded.
 */
using UnityEngine;

using TorneVik.Common;


using Dice.Client;
using Dice.Client.Modules.Localization;
using Dice.Client.Analytics;

using RentaFen;
using TorneVik.Client.Services;

public class FtueSlideViewModel : RentaFen.ViewModel
{
    private FtueLessonSlideModel _slide;
    private UnityEngine.Sprite _slideImage;

    // transparent values for showing/hiding image
    private UnityEngine.Color _show = new Color(255f, 255f, 255f, 255f);
    private UnityEngine.Color _hide = new Color(255f, 255f, 255f, 0f);

    public FtueSlideViewModel() : base()
    {
    }

    public override void SetData(object data)
    {
        _slide = data as FtueLessonSlideModel;
    }

    protected override void Start()
    {
        base.Start();

        // Start reads _slide without a null check, so SetData must have supplied a
        // FtueLessonSlideModel before Start runs.
        if (!string.IsNullOrEmpty(_slide.ImageUrl))
        {
            this.StartCoroutine(CommonServiceFactory.GetService<TextureManager>().GetSprite(_slide.ImageUrl, delegate(Sprite image)
                {
                    _slideImage = image;
                    RaisePropertyChanged("SlideImage", SlideImage);
                    RaisePropertyChanged("ImageColor", ImageColor);
                }));
        }
    }

    #region Properties
    public string Title { get { return _slide == null ? null : _slide.Title; } }
    public Sprite SlideImage { get { return _slideImage; } }
    public string Description { get { return (_slide != null ? _slide.Body : null); } }
    public Color ImageColor { get { return _slideImage != null ? _show : _hide; } }
    #endregion
}
