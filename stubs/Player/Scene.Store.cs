// Stands in for the Unity player's scenes: the screens of the store, videos, scratchers and vanity items (jobs 58-62).
using System;
using System.Collections.Generic;
using Dice.Client;
using RentaFen;
using TorneVik.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scene
    {
        private static void StoreScreens()
        {
        }

        // The store page of the application root: the main storefront, embedded.
        private static void StorePage(ApplicationRootContentViewModel page)
        {
            Child<StorefrontViewModel>(page, store =>
            {
                Serialize(store, "_isMainStorefront", true);
                Serialize(store, "_isEmbedded", true);
            });
        }
    }
}
