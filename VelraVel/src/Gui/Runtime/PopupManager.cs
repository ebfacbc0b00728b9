/*
 * Hands out popups from a pool kept per Resources path. It reuses an instance that isn't showing,
 * or instantiates the prefab again, then parents it under a canvas and wires its text and buttons.
 * The canvas is the outermost one above the sender; failing that, the overlay canvas with the
 * highest render order in the scene; failing that, a newly created overlay canvas. The returned
 * popup is not shown, so the caller must call Show. A single-mode scene load empties the pool,
 * while additive loads keep it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace VelraVel.Gui.Runtime
{
    public static class PopupManager
    {
        /// <summary>
        /// Lists can hold null entries from failed loads and destroyed instances, which compare
        /// equal to null in Unity; lookups skip both.
        /// </summary>
        private static readonly Dictionary<string, List<PopupVisuals>> _popupInstances;

        static PopupManager()
        {
            _popupInstances = new Dictionary<string, List<PopupVisuals>>();

            // Subscribed once when the class is first used and never removed.
            SceneManager.sceneLoaded += HandleOnSceneLoaded;
        }

        /// <summary>
        /// Returns null when the prefab can't be loaded. Title and message are written only when
        /// given, so a reused popup otherwise keeps the text from its last use.
        /// </summary>
        public static PopupVisuals GetPopupInstance(
            Component sender,
            string resourcePath,
            string title = null,
            string message = null,
            Action acceptCallback = null,
            Action rejectCallback = null)
        {
            PopupVisuals popupVisuals = GetPopupVisuals(sender, resourcePath);
            SetPopupVisualsValues(popupVisuals, title, message, acceptCallback, rejectCallback);
            return popupVisuals;
        }

        private static PopupVisuals InstantiatePopupVisuals(string resourcePath)
        {
            var popupPrefab = Resources.Load<PopupVisuals>(resourcePath);
            if (popupPrefab == null) return null;

            var popupInstance = Object.Instantiate(popupPrefab);
            // Drops the "(Clone)" suffix that Unity adds to instantiated names.
            popupInstance.name = popupPrefab.name;
            return popupInstance;
        }

        private static PopupVisuals GetPopupVisuals(Component sender, string resourcePath)
        {
            PopupVisuals popupVisuals = null;

            if (_popupInstances.ContainsKey(resourcePath))
            {
                // Get Popup in memory
                for (int i = 0; i < _popupInstances[resourcePath].Count; i++)
                {
                    // The first entry that is neither null nor showing is reused.
                    if (_popupInstances[resourcePath][i] == null || _popupInstances[resourcePath][i].IsShowing) continue;
                    popupVisuals = _popupInstances[resourcePath][i];
                    break;
                }

                // Instantiate if memory has a reference but is showing in that moment, invalid reference or destroyed
                if (popupVisuals == null)
                {
                    popupVisuals = InstantiatePopupVisuals(resourcePath);
                    _popupInstances[resourcePath].Add(popupVisuals);
                }
            }
            else
            {
                popupVisuals = InstantiatePopupVisuals(resourcePath);
                _popupInstances.Add(resourcePath, new List<PopupVisuals> { popupVisuals });
            }

            // Load failed: no canvas is looked up and nothing is parented.
            if (popupVisuals == null)
            {
                return null;
            }

            Canvas[] parents = null;

            // Try to get the canvases in parents
            if (sender != null)
            {
                // Results run from the sender outward, so the last element is the outermost
                // canvas.
                parents = sender.GetComponentsInParent<Canvas>();
            }

            Canvas canvas = null;

            // Try to get the last canvas available in parents
            if (parents != null && parents.Length > 0)
            {
                canvas = parents[parents.Length - 1];
            }

            // Try to get the canvas available in scene
            else
            {
                // Only active canvases are found; without a sender this scene search is always
                // used.
                var canvases = Object.FindObjectsOfType<Canvas>();

                foreach (var c in canvases)
                {
                    if (c.renderMode != RenderMode.ScreenSpaceOverlay) continue;
                    if (canvas == null) { canvas = c; }
                    // Keeps the highest render order; because only a strictly higher order is
                    // skipped, the canvas found later wins a tie.
                    if (canvas.renderOrder > c.renderOrder) continue;
                    canvas = c;
                }
            }

            // Create a canvas if no canvas was found
            if (canvas == null)
            {
                // Create popup canvas
                var popupCanvasGO = new GameObject("Popup Canvas", typeof(Canvas), typeof(CanvasScaler), typeof(GraphicRaycaster));

                // Change some popup canvas values
                var popupCanvas = popupCanvasGO.GetComponent<Canvas>();
                popupCanvas.renderMode = RenderMode.ScreenSpaceOverlay;
                popupCanvas.targetDisplay = 0;

                // Change some popup canvas scaler values
                var canvasScaler = popupCanvasGO.GetComponent<CanvasScaler>();
                // Scales against a 1920x1080 reference, weighting width and height equally at 0.5.
                canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
                canvasScaler.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
                canvasScaler.referenceResolution = new Vector2(1920, 1080);
                canvasScaler.matchWidthOrHeight = 0.5f;
                canvasScaler.referencePixelsPerUnit = 100;

                // Change some popup graphic raycaster values
                var graphicsRaycaster = popupCanvasGO.GetComponent<GraphicRaycaster>();
                graphicsRaycaster.ignoreReversedGraphics = true;
                graphicsRaycaster.blockingObjects = GraphicRaycaster.BlockingObjects.None;

                // Assign popup canvas to canvas variable
                canvas = popupCanvas;
            }

            // Reset (for repurposed popups) and assign parent
            RectTransform popupRect = popupVisuals.GetComponent<RectTransform>();

            // After reparenting, scale and offsets are reset so that a reused popup fits its
            // anchors exactly, whatever its previous parent was.
            popupRect.SetParent(canvas.transform);
            popupRect.localScale = Vector3.one;
            popupRect.offsetMin = popupRect.offsetMax = Vector2.zero;
            // Last sibling draws on top of its siblings in that canvas.
            popupRect.transform.SetAsLastSibling();

            // Return Popup
            return popupVisuals;
        }

        /// <summary>
        /// RemoveAllListeners clears only listeners added at runtime, including those from the
        /// popup's callback setters on an earlier use. Each button hides the popup before invoking
        /// the callback, and the background button acts as reject.
        /// </summary>
        private static void SetPopupVisualsValues(PopupVisuals popupVisuals, string title, string message, Action acceptCallback, Action rejectCallback = null)
        {
            if (popupVisuals == null)
                return;

            if (title != null)
            {
                popupVisuals.TitleText.text = title;
            }

            if (message != null)
            {
                popupVisuals.MessageText.text = message;
            }

            if (popupVisuals.AcceptButton != null)
            {
                popupVisuals.AcceptButton.onClick.RemoveAllListeners();
                popupVisuals.AcceptButton.onClick.AddListener(
                    () =>
                    {
                        popupVisuals.Hide();
                        acceptCallback?.Invoke();
                    });
            }

            if (popupVisuals.RejectButton != null)
            {
                popupVisuals.RejectButton.onClick.RemoveAllListeners();
                popupVisuals.RejectButton.onClick.AddListener(
                    () =>
                    {
                        popupVisuals.Hide();
                        rejectCallback?.Invoke();
                    });
            }

            if (popupVisuals.BackgroundButton != null)
            {
                popupVisuals.BackgroundButton.onClick.RemoveAllListeners();
                popupVisuals.BackgroundButton.onClick.AddListener(
                    () =>
                    {
                        popupVisuals.Hide();
                        rejectCallback?.Invoke();
                    });
            }
        }

        private static void HandleOnSceneLoaded(Scene scene, LoadSceneMode loadSceneMode)
        {
            // Additive loads keep the pool.
            if (loadSceneMode != LoadSceneMode.Single)
                return;

            _popupInstances.Clear();
        }
    }
}
