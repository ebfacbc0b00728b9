/*
 * Abstract base for components that react to an item's selection progress.
 */
using UnityEngine;

namespace VelraVel.Gui.Runtime.Layouts.ScrollingMenu
{
    public abstract class BaseScrollingMenuEffect : MonoBehaviour
    {
        public abstract void ApplyEffect(float selectionProgress);
    }
}
