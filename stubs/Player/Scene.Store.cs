// Stands in for the Unity player's scenes: the screens of the store, videos, scratchers and vanity items,
// and the finger that scratches a scratcher card ("scratch").
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dice.Client;
using Opencoding.CommandHandlerSystem;
using RentaFen;
using TorneVik.Common;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scene
    {
        // The storefront that opens over the other screens (Views.StorefrontView, and the one that the SceneLoader
        // hands to StorefrontsManager.ShowMainStorefront) and the popup for an item lacking, with a storefront in it,
        // docked; the scratcher, the video reward popup and the ads test harness, loaded by name; the awards menu with
        // the vanity dice and frames, and the vanity item overlay.
        private static void StoreScreens()
        {
            Screen<StorefrontViewModel>(false, Listings);
            Screen<InsufficientInventoryViewModel>(false, popup => Child<StorefrontViewModel>(popup, store =>
            {
                Serialize(store, "_isEmbedded", true);
                Listings(store);
            }));
            // Prewarmed, so that the used card's view model, which registers as it wakes, is there when it is hidden.
            SceneManager.Scenes[typeof(ScratcherViewModel).Name] = () => Prewarmed<ScratcherViewModel>(Scratcher);
            SceneOf<VideoRewardPopupViewmodel>();
            SceneOf<AdsTestHarnessViewModel>();
            AwardsMenuScreen();
            Screen<VanityOverlayViewModel>(false, overlay =>
            {
                var pages = Child<HorizontalPageSnapScrollRect>(overlay, scroll =>
                {
                    scroll.gameObject.AddComponent<CanvasGroup>();
                    Cells<VanityCollectionCellViewModel>(scroll, "OverlayData");
                    scroll.content = (RectTransform)scroll.transform.Find("OverlayData");
                });
                Serialize(overlay, "_scrollRect", pages);
                Serialize(overlay, "_startingCell", Child<VanityCollectionCellViewModel>(overlay, "StartingCell"));
            });
        }

        // The store page of the application root: the main storefront, embedded.
        private static void StorePage(ApplicationRootContentViewModel page)
        {
            Child<StorefrontViewModel>(page, store =>
            {
                Serialize(store, "_isMainStorefront", true);
                Serialize(store, "_isEmbedded", true);
                Listings(store);
            });
        }

        // A storefront's listings, a cell for each.
        private static void Listings(StorefrontViewModel store)
        {
            Cells<StorefrontEntryViewModel>(store, "Listings");
        }

        // The awards menu (Views.AwardsView), under a sub-menu header, with a page for the vanity dice and one for the
        // vanity frames, side by side, its menu state telling which is chosen; prewarmed, and kept active while out, so
        // that its pages hear it come in and the inventory manager can refresh them. The awards menu is also the rewards
        // area's screen: this builds what the vanity items need of it, to be joined with what Scene.Rewards.cs
        // builds of it.
        private static void AwardsMenuScreen()
        {
            CommonServiceFactory.GetService<Views>().AwardsView = Prewarmed<AwardsMenuViewModel>(awards =>
            {
                awards.stayActiveWhenOut = true;
                Child<SubMenuHeaderViewModel>(awards);
                VanityTab<VanityCollectionViewModel>(awards, VanityItem.VanityItemType.VanityDice);
                VanityTab<VanityFrameCollectionViewModel>(awards, VanityItem.VanityItemType.VanityFrames);
                AwardSections(awards);
            });
        }

        // A page of vanity items: those owned, the locked ones and, for dice, the featured ones.
        private static void VanityTab<T>(AwardsMenuViewModel awards, VanityItem.VanityItemType type) where T : VanityCollectionViewModel
        {
            Child<T>(awards, collection =>
            {
                Serialize(collection, "_vanityItemType", type);
                Cells<VanityCollectionCellViewModel>(collection, "CollectedItems");
                Cells<VanityCollectionCellViewModel>(collection, "LockedItems");
                if (type == VanityItem.VanityItemType.VanityDice)
                {
                    Cells<FeaturedDiceCellViewModel>(collection, "FeaturedItems");
                }
            });
        }

        // The scratcher: the card's sketch pad, with the six cells' scratch targets on the stage that its camera
        // renders, the used card's image and the card's area.
        private static void Scratcher(ScratcherViewModel scratcher)
        {
            var stage = Child<Camera>(scratcher, "SketchStage");
            var background = Child<Collider>(stage, "Background");
            background.bounds = new Bounds(Vector3.zero, new Vector3(2, 2, 0));
            background.gameObject.AddComponent<MeshRenderer>();
            var pad = Child<SketchPad>(scratcher, sketch =>
            {
                Serialize(sketch, "_renderCamera", stage);
                Serialize(sketch, "_background", background.gameObject);
                foreach (var stroke in new[] { "_strokeStartObject", "_strokeEndObject", "_strokeLineObject" })
                {
                    Serialize(sketch, stroke, Child<Transform>(stage, stroke).gameObject);
                }
                // Six cells in two rows of three, each with a target at its left and right edge.
                for (var cell = 0; cell < 6; cell++)
                {
                    var targets = new[] { -0.1f, 0.1f }.Select(edge =>
                    {
                        var target = Child<Transform>(stage, "Cell" + (cell + 1) + "Target");
                        target.localPosition = new Vector3(-0.6f + 0.6f * (cell % 3) + edge, 0.3f - 0.6f * (cell / 3), 0);
                        return target;
                    }).ToArray();
                    Serialize(sketch, "_cell" + (cell + 1) + "Targets", targets);
                }
            }, "SketchPad");
            Serialize(scratcher, "_sketchStage", stage.gameObject);
            Serialize(scratcher, "_sketchPad", pad);
            Serialize(scratcher, "_usedScratcherImage", Child<RawImage>(scratcher, "UsedScratcher"));
            Serialize(scratcher, "_particalEffectPos", Child<Transform>(scratcher, "Particles"));
            Serialize(scratcher, "_scratcherArea", Child<RectTransform>(scratcher, "ScratcherArea"));
            Child<UsedScratcherViewModel>(scratcher, used => Child<FlipAnimation>(used, flip =>
            {
                flip.bindingTag = "Flip";
                flip.delaySeconds = 0.5f;
            }));
        }

        // The used card's flip, which the scene animates: as it ends, its animation event tells the scratcher.
        private class FlipAnimation : TriggerBinding
        {
            protected override void OnTriggerRaised(object data)
            {
                SendMessageUpwards("ScratcherFlipComplete");
            }
        }

        // A finger scratches the scratcher card shown, over the scratch targets of a cell (1 to 6) or of every cell,
        // as the sketch pad checks a stroke; a card that can't be scratched now is covered.
        [CommandHandler(Name = "scratch", Description = "Scratch the scratcher card shown: scratch [cell 1-6], every cell when none is named")]
        private static void Scratch(int cell = 0)
        {
            var scratcher = (ScratcherViewModel)Find("ScratcherViewModel");
            if (scratcher == null || !scratcher.CanScratch)
            {
                Debug.Log("Nothing to scratch: " + (scratcher == null ? "no scratcher shown" : "the card is covered"));
                return;
            }
            var pad = scratcher.GetComponentInChildren<SketchPad>();
            var check = typeof(SketchPad).GetMethod("CheckTargets", BindingFlags.Instance | BindingFlags.NonPublic);
            scratcher.InitialLoad = false;
            Debug.Log("Scratched " + (cell == 0 ? "every cell" : "cell " + cell));
            for (var i = 1; i <= 6; i++)
            {
                if (cell == 0 || cell == i)
                {
                    foreach (var target in (Transform[])FieldOf(typeof(SketchPad), "_cell" + i + "Targets").GetValue(pad))
                    {
                        check.Invoke(pad, new object[] { target.position });
                    }
                }
            }
        }
    }
}
