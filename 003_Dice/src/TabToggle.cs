/*
 * Switches one tab between a selected and an unselected look: font material, icon sprite, and
 * background. A background sprite is used when one is assigned. Otherwise, when at least two color
 * keys are given, a two-color gradient is taken from the active color database. Both methods
 * mirror each other and end by applying the matching background tint.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TabToggle : MonoBehaviour
{
    public Material selectedFontMaterial;
    public Material unselectedFontMaterial;
    public Sprite selectedIcon;
    public Sprite unselectedIcon;
    public Sprite selectedTabBackground;
    public Sprite unSelectedTabBackground;

    public Image icon;
    public Image background;
    
    public TextMeshProUGUI text;

    public string[] activeColorKeys;
    public string[] inactiveColorKeys;
    public UIGradientFourCornersEffect gradient;

    public Color backgroundActiveTint = Color.clear;
    public Color backgroundInactiveTint = Color.clear;

    public void SetSelected()
    {
        this.text.fontMaterial = this.selectedFontMaterial;
        this.icon.sprite = this.selectedIcon;
        // The sprite has priority; when it is null, only the first two color keys are used, and
        // with fewer than two keys the background keeps its current look.
        if (this.selectedTabBackground != null)
        {
            this.background.sprite = this.selectedTabBackground;
        }
        else if (activeColorKeys.Length > 1)
        {
            var colorDatabase = ActiveColorDatabase.Instance.ColorDatabase;
            gradient.SetGradient(colorDatabase.GetEntry(activeColorKeys[0]).colorValue, colorDatabase.GetEntry(activeColorKeys[1]).colorValue);
        }
        // The tint is applied in every case; left at its default Color.clear, it makes the
        // background Image fully transparent.
        background.color = backgroundActiveTint;
    }

    public void SetUnselected()
    {
        this.text.fontMaterial = this.unselectedFontMaterial;
        this.icon.sprite = this.unselectedIcon;
        if (this.unSelectedTabBackground != null)
        {
            this.background.sprite = this.unSelectedTabBackground;
        }
        else if (inactiveColorKeys.Length > 1)
        {
            var colorDatabase = ActiveColorDatabase.Instance.ColorDatabase;
            gradient.SetGradient(colorDatabase.GetEntry(inactiveColorKeys[0]).colorValue, colorDatabase.GetEntry(inactiveColorKeys[1]).colorValue);
        }
        background.color = backgroundInactiveTint;
    }
}
