/*
 * Builds a small menu scene in code, runs it frame by frame and prints what the menu and a popup
 * do. The build callback fills the captured menu variable, which Main reads only after scene 0 is
 * loaded. Private serialized fields are wired by reflection through Set, and Add makes each child
 * with a RectTransform.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VelraVel.Common.Data.Runtime;
using VelraVel.Gui.Runtime;
using VelraVel.Gui.Runtime.Layouts.ScrollingMenu;

/// <summary>
/// The library's example: a popup and a scrolling menu on a canvas in the engine stand-in.
/// </summary>
public static class Program
{
    private static T Set<T>(this T target, string field, object value)
    {
        // DeclaredOnly finds a private field only on the class that declares it, so every base
        // type is tried; a name no level declares is skipped without error.
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)?.SetValue(target, value);
        }

        return target;
    }

    private static T Add<T>(string name, Transform parent) where T : Component
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent);
        // When T is RectTransform, the one made with the object is returned instead of adding a
        // second.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// x is measured from the screen's centre: with a width of 800, an item at 400 prints 0.
    /// </summary>
    private static string Describe(ScrollingMenuItem item) =>
        $"{item.name}: x {item.Position.x - Screen.width / 2f:0}, scale {item.transform.localScale.x:0.00}, interactable {item.GetComponent<CanvasGroup>().interactable}";

    /// <summary>
    /// Builds the scene, runs frames, selects an item, accepts the popup and prints what happened.
    /// </summary>
    public static void Main()
    {
        ScrollingMenuLayoutHorizontal menu = null;
        Engine.AddBuildScene(() =>
        {
            var popup = new GameObject("Popup", typeof(RectTransform)).AddComponent<PopupVisuals>();
            popup.Set("_titleText", new TextField(Add<Text>("Title", popup.transform))).Set("_acceptButton", Add<Button>("Accept", popup.transform)).Set("_canvasGroup", popup.GetComponent<CanvasGroup>());
            Resources.Register("Popups/Question", popup);

            // The scroll view hangs under a new Canvas; it and its viewport are then stretched to
            // fill their parents.
            var scrollRect = Add<ContentDrivenScrollRect>("Scroll View", new GameObject("Canvas", typeof(Canvas)).transform);
            var viewport = Add<RectTransform>("Viewport", scrollRect.transform);
            foreach (var rect in new[] { (RectTransform)scrollRect.transform, viewport })
            {
                (rect.anchorMin, rect.anchorMax, rect.sizeDelta) = (Vector2.zero, Vector2.one, Vector2.zero);
            }

            menu = Add<ScrollingMenuLayoutHorizontal>("Content", viewport);
            var items = new ScrollingMenuItem[4];
            for (int i = 0; i < items.Length; i++)
            {
                var item = Add<ScrollingMenuItem>("Item " + i, menu.transform);
                // Each item shrinks to 0.5 in the background and grows to 1.2 in front; Set
                // returns the effect, so the chain yields it.
                var effect = item.gameObject.AddComponent<ScrollingMenuScaleEffect>().Set("_backgroundScale", 0.5f).Set("_foregroundScale", 1.2f);
                items[i] = item.Set("_isSelectable", true).Set("_rectTransform", item.transform).Set("_canvasGroup", item.gameObject.AddComponent<CanvasGroup>())
                    .Set("_effects", new BaseScrollingMenuEffect[] { effect });
            }

            (scrollRect.content, scrollRect.viewport) = ((RectTransform)menu.transform, viewport);
            menu.Set("_rectTransform", menu.transform).Set("_scrollRect", scrollRect)
                .Set("_selectionArea", Add<RectTransform>("Selection Area", viewport)).Set("_items", items);
        });

        SceneManager.LoadScene(0);
        // Three frames let the menu lay out its items before their positions are printed.
        Engine.RunFrames(3);
        Array.ForEach(menu.Items, item => Console.WriteLine(Describe(item)));
        // Starts an animated move to the third item; 240 frames give it time before the result is
        // printed.
        menu.SelectItemAnimated(2);
        Engine.RunFrames(240);
        var selected = menu.Items[2];
        Console.WriteLine("Selected " + Describe(selected));

        bool accepted = false;
        // The accept action only sets the local flag, so the later print shows whether the click
        // reached it.
        var shown = PopupManager.GetPopupInstance(menu, "Popups/Question", "Play " + selected.name + "?", null, () => accepted = true);
        shown.Show();
        Console.WriteLine($"Popup \"{shown.TitleText.text}\" on {shown.transform.parent.name}, showing {shown.IsShowing}");
        shown.AcceptButton.onClick.Invoke();
        Console.WriteLine($"Accepted: callback ran {accepted}, showing {shown.IsShowing}, alpha {shown.GetComponent<CanvasGroup>().alpha}");
    }
}
