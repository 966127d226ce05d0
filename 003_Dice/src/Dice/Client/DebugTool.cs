/*
 * Offers a static DropBreadcrumb entry point that callers pass messages to.
 */
using TorneVik.Client.Services;

using UnityEngine;

namespace Dice.Client
{
    public class DebugTool : MonoBehaviour
    {
        public static void DropBreadcrumb(string msg)
        {
        }
    }
}
