/*
 * Checks the GUI library: pooled popups made from a resource prefab, screen transitions, the
 * scrolling menu's layout, selection and drag snapping, the extendable layout group, and the
 * texture-offset tween. Each scene is built inside TestKit.LoadScene. Child and Stretch make
 * RectTransforms, RegisterPopup registers the popup prefab under PopupPath, MenuScene builds a
 * six-item menu and TweenScene builds a tweened RawImage. Offset and CoversViewport measure the
 * menu along its LayoutAxis, so the same checks serve horizontal and vertical menus. The frame
 * counts assume about 60 frames to a second, which the tween checks bear out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VelraVel.Common.Data.Runtime;
using VelraVel.Gui.Runtime;
using VelraVel.Gui.Runtime.Enums;
using VelraVel.Gui.Runtime.Layouts;
using VelraVel.Gui.Runtime.Layouts.ScrollingMenu;
using Xunit;

namespace Library
{
    public class GuiTests
    {
        private const string PopupPath = "Popups/Popup";

        /// <summary>
        /// A UI object with a RectTransform under the parent; its anchors and size keep their
        /// defaults.
        /// </summary>
        private static RectTransform Child(string name, Transform parent)
        {
            var rect = new GameObject(name, typeof(RectTransform)).GetComponent<RectTransform>();
            rect.SetParent(parent);
            return rect;
        }

        /// <summary>
        /// Makes the rect fill its parent, with anchors at both corners and no extra size.
        /// </summary>
        private static RectTransform Stretch(RectTransform rect)
        {
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = Vector2.one;
            rect.sizeDelta = Vector2.zero;
            return rect;
        }

        // The caller's popup prefab: title and message texts, accept, reject and background buttons.
        private static void RegisterPopup()
        {
            var popup = new GameObject("Popup", typeof(RectTransform)).AddComponent<PopupVisuals>();
            Button Button(string name) => Child(name, popup.transform).gameObject.AddComponent<Button>();
            TextField Text(string name) => Child(name, popup.transform).gameObject.AddComponent<Text>();
            popup.Set("_titleText", Text("Title")).Set("_messageText", Text("Message")).Set("_acceptButton", Button("Accept"))
                .Set("_rejectButton", Button("Reject")).Set("_backgroundButton", Button("Background")).Set("_canvasGroup", popup.GetComponent<CanvasGroup>());
            Resources.Register(PopupPath, popup);
        }

        private static Transform PopupScene()
        {
            Transform sender = null;
            TestKit.LoadScene(() =>
            {
                RegisterPopup();
                // Sender sits under a Canvas, which is the canvas the popup gets parented to.
                sender = Child("Sender", new GameObject("Canvas", typeof(Canvas)).transform);
            });
            return sender;
        }

        [Fact]
        public void Popup_ShowsTextsAndEachButtonHidesAndCallsBack()
        {
            int accepted = 0, rejected = 0;
            // Gets both texts and both callbacks; the instance takes the prefab's name and goes
            // under the sender's canvas.
            var popup = PopupManager.GetPopupInstance(PopupScene(), PopupPath, "Title", "Message", () => accepted++, () => rejected++);
            var group = popup.GetComponent<CanvasGroup>();
            Assert.Equal(("Title", "Message", "Popup", "Canvas"), (popup.TitleText.text, popup.MessageText.text, popup.name, popup.transform.parent.name));

            foreach (var button in new[] { popup.AcceptButton, popup.RejectButton, popup.BackgroundButton })
            {
                // Shown again for each button; the alpha changes inside the call, with no frames
                // run.
                popup.Show();
                Assert.Equal((true, 1f), (popup.IsShowing, group.alpha));
                button.onClick.Invoke();
                Assert.Equal((false, 0f), (popup.IsShowing, group.alpha));
            }

            // The background button counts as a reject, so rejected reaches 2.
            Assert.Equal((1, 2), (accepted, rejected));
        }

        [Fact]
        public void Popup_ShowingOneMakesSecondHiddenOneIsReusedWithItsTexts()
        {
            var sender = PopupScene();
            var first = PopupManager.GetPopupInstance(sender, PopupPath, "First", "One");
            first.Show();

            // first is still showing, so a new instance is made.
            var second = PopupManager.GetPopupInstance(sender, PopupPath, "Second");
            first.Hide();
            // first is hidden now and is handed back from the pool; called without texts, it keeps
            // the ones set earlier.
            var third = PopupManager.GetPopupInstance(sender, PopupPath);

            Assert.NotSame(first, second);
            Assert.Same(first, third);
            Assert.Equal(("First", "One"), (third.TitleText.text, third.MessageText.text));
        }

        [Fact]
        public void Popup_ShowWithDelayHidesAfterRealSeconds()
        {
            var popup = PopupManager.GetPopupInstance(PopupScene(), PopupPath);
            // With time stopped, the delay runs on real time.
            Time.timeScale = 0;
            popup.Show(1);
            Engine.RunFrames(30);
            popup.AcceptButton.onClick.Invoke();
            popup.Show();
            Engine.RunFrames(40);
            // 30 + 40 = 70 frames is past the 55 to 65 frames that the later Show(1) needs, yet
            // the popup still shows, so the first delay stopped applying after the accept and the
            // plain Show.
            Assert.True(popup.IsShowing);

            popup.Show(1);
            Engine.RunFrames(55);
            Assert.True(popup.IsShowing);
            Engine.RunFrames(10);

            // The hide lands between 55 and 65 frames after Show(1), about one second.
            Assert.False(popup.IsShowing);
        }

        [Fact]
        public void Popup_SingleSceneLoadEmptiesPools()
        {
            var sender = PopupScene();
            // Kept across loads so the sender and its canvas still exist after the single-mode
            // load.
            UnityEngine.Object.DontDestroyOnLoad(sender.root.gameObject);
            var first = PopupManager.GetPopupInstance(sender, PopupPath);

            SceneManager.LoadScene(0);
            Engine.RunFrame();
            var second = PopupManager.GetPopupInstance(sender, PopupPath);

            // The first popup survives under the kept canvas, yet the pool no longer hands it out.
            Assert.True(first != null);
            Assert.NotSame(first, second);
        }

        [Theory]
        [InlineData("sender", "Outer")]
        [InlineData("scene", "Front")]
        [InlineData("none", "Popup Canvas")]
        public void Popup_ParentCanvasFromSenderElseFrontOverlayElseNew(string source, string expected)
        {
            Transform sender = null;
            TestKit.LoadScene(() =>
            {
                RegisterPopup();
                if (source == "none")
                {
                    return;
                }

                Canvas Canvas(string name, int order)
                {
                    var canvas = new GameObject(name, typeof(Canvas)).GetComponent<Canvas>();
                    canvas.renderOrder = order;
                    return canvas;
                }

                // Sender is under Inner, a nested canvas inside Outer.
                sender = Child("Sender", Child("Inner", Canvas("Outer", 1).transform).gameObject.AddComponent<Canvas>().transform);
                Canvas("Front", 2);
                // World has the highest order but renders in world space, so it is passed over.
                Canvas("World", 3).renderMode = RenderMode.WorldSpace;
            });

            // With a sender, its root canvas Outer is used, not the nearer Inner; without one, the
            // front overlay canvas is used, or else a new canvas named Popup Canvas.
            var popup = PopupManager.GetPopupInstance(source == "sender" ? sender : null, PopupPath);

            Assert.Equal(expected, popup.transform.parent.name);
            // In every case the popup ends under a screen-space overlay canvas.
            Assert.Equal(RenderMode.ScreenSpaceOverlay, popup.transform.parent.GetComponent<Canvas>().renderMode);
        }

        [Fact]
        public void Popup_MissingPrefabGivesNullEachTime()
        {
            TestKit.LoadScene(() => { });

            Assert.Null(PopupManager.GetPopupInstance(null, "Popups/Missing", "T"));
            // A second call still returns null.
            Assert.Null(PopupManager.GetPopupInstance(null, "Popups/Missing", "T"));
        }

        [Fact]
        public void Screen_ShowAndHideRaiseTransitionsAroundActivity()
        {
            SimpleScreen screen = null;
            // Starts inactive so that Show has something to switch on.
            TestKit.LoadScene(() => (screen = new GameObject("Screen").AddComponent<SimpleScreen>()).gameObject.SetActive(false));
            var seen = new List<string>();
            screen.OnFinishTransitionIn.AddListener(() => seen.Add("in " + screen.IsActive));
            screen.OnBeginTransitionOut.AddListener(() => seen.Add("out " + screen.IsActive));

            Assert.False(screen.IsActive);
            screen.Show();
            Assert.True(screen.IsActive);
            screen.Hide();

            Assert.False(screen.IsActive);
            // Finish-in is raised once the screen is active, and begin-out while it is still
            // active.
            Assert.Equal(new[] { "in True", "out True" }, seen);
        }

        private static (ScrollingMenuLayout Menu, ContentDrivenScrollRect ScrollRect) MenuScene(bool vertical, LayoutDirection direction)
        {
            ScrollingMenuLayout menu = null;
            ContentDrivenScrollRect scrollRect = null;
            TestKit.LoadScene(() =>
            {
                scrollRect = Stretch(Child("Scroll View", new GameObject("Canvas", typeof(Canvas)).transform)).gameObject.AddComponent<ContentDrivenScrollRect>();
                var viewport = Stretch(Child("Viewport", scrollRect.transform));
                var content = Child("Content", viewport);
                // Six items spaced 100 apart along the axis, so item 5 lies 300 from item 2.
                var items = new ScrollingMenuItem[6];
                for (int i = 0; i < items.Length; i++)
                {
                    var item = Child("Item " + i, content);
                    // The selected item scales to 1.5 and items far from the selection area scale
                    // to 0.5.
                    var effect = item.gameObject.AddComponent<ScrollingMenuScaleEffect>().Set("_backgroundScale", 0.5f).Set("_foregroundScale", 1.5f);
                    items[i] = item.gameObject.AddComponent<ScrollingMenuItem>().Set("_isSelectable", true).Set("_rectTransform", item)
                        .Set("_canvasGroup", item.gameObject.AddComponent<CanvasGroup>()).Set("_effects", new BaseScrollingMenuEffect[] { effect });
                }

                (scrollRect.content, scrollRect.viewport) = (content, viewport);
                menu = vertical ? content.gameObject.AddComponent<ScrollingMenuLayoutVertical>() : content.gameObject.AddComponent<ScrollingMenuLayoutHorizontal>();
                // The effect threshold is 200, so an item 300 from the selection area counts as
                // far.
                menu.Set("_layoutDirection", direction).Set("_rectTransform", content).Set("_scrollRect", scrollRect)
                    .Set("_selectionArea", Child("Selection", viewport)).Set("_items", items).Set("_scrollingMenuEffectThreshold", 200f);
            });
            // One frame lets the menu lay out before anything is measured.
            Engine.RunFrame();
            return (menu, scrollRect);
        }

        /// <summary>
        /// Signed distance of an item from the selection area along the axis; 0 means the item sits
        /// on the selection.
        /// </summary>
        private static float Offset(ScrollingMenuLayout menu, int item) => menu.Items[item].Position[menu.LayoutAxis] - menu.transform.parent.Find("Selection").position[menu.LayoutAxis];

        // Whether the content covers the viewport along the menu's axis, as a clamped scroll rect keeps it.
        private static bool CoversViewport(ScrollingMenuLayout menu)
        {
            int axis = menu.LayoutAxis;
            // World coordinate of a side, with 0 the lower side and 1 the upper: pivot 0.5 and
            // size 100 at position 0 give -50 and 50.
            float Edge(RectTransform rect, float side) => rect.position[axis] + (side - rect.pivot[axis]) * rect.rect.size[axis];
            var viewport = (RectTransform)menu.Content.parent;
            // Covers when the content reaches past both sides of the viewport.
            return Edge(menu.Content, 0) <= Edge(viewport, 0) && Edge(menu.Content, 1) >= Edge(viewport, 1);
        }

        [Theory]
        [InlineData(false, LayoutDirection.Positive)]
        [InlineData(true, LayoutDirection.Negative)]
        public void ScrollingMenu_LaysOutFromSelectionAreaAndSelects(bool vertical, LayoutDirection direction)
        {
            var menu = MenuScene(vertical, direction).Menu;
            // Item 0 starts on the selection area, and each next item lies 100 further along the
            // direction's sign.
            Assert.Equal(new[] { 0f, 100f * (int)direction, 200f * (int)direction }, new[] { 0, 1, 2 }.Select(i => MathF.Round(Offset(menu, i), 2)));
            Assert.True(CoversViewport(menu));
            // Selecting the last item still keeps the content covering the viewport.
            menu.SelectItem(5);
            Assert.True(CoversViewport(menu));

            menu.SelectItem(4);
            // SelectItem moves at once.
            Assert.Equal(0f, Offset(menu, 4), 3);
            menu.SelectItemAnimated(2);
            Engine.RunFrame();
            // The animated selection is still on its way after one frame.
            Assert.True(Math.Abs(Offset(menu, 2)) > 1);
            Assert.True(TestKit.RunUntil(() => Math.Abs(Offset(menu, 2)) < 1.5f));

            // Lets the effects settle before the scales are read.
            Engine.RunFrames(60);
            var (selected, far) = (menu.Items[2], menu.Items[5]);
            Assert.Equal((1.5f, true), (selected.transform.localScale.x, selected.GetComponent<CanvasGroup>().interactable));
            // Item 2 is selected, so it is 1.5 and interactable; item 5 is 300 away, past the 200
            // threshold, so it is 0.5 and not interactable.
            Assert.Equal((0.5f, false), (far.transform.localScale.x, far.GetComponent<CanvasGroup>().interactable));
        }

        [Fact]
        public void ScrollingMenu_DragReleasedWithSpeedSnapsToItemNearestPredictedRest()
        {
            var (menu, scrollRect) = MenuScene(false, LayoutDirection.Negative);

            scrollRect.OnBeginDrag(new PointerEventData());
            for (int i = 0; i < 3; i++)
            {
                // Each drag frame moves the content by the delta, so three frames give 30.
                scrollRect.OnDrag(new PointerEventData { delta = new Vector2(10, 0) });
                Engine.RunFrame();
            }

            Assert.True(scrollRect.IsDragging);
            Assert.Equal(30f, Offset(menu, 0), 3);
            // Released while moving, the content keeps going and settles on item 3, which starts
            // at -300 + 30 = -270 from the selection and ends within 1.5 of it.
            scrollRect.OnEndDrag(new PointerEventData());
            Engine.RunFrames(300);

            Assert.False(scrollRect.IsDragging);
            Assert.InRange(Offset(menu, 3), -1.5f, 1.5f);
        }

        [Theory]
        [InlineData(LayoutDirection.Negative)]
        [InlineData(LayoutDirection.Positive)]
        public void ExtendableLayoutGroup_StacksChildrenWithPaddingAndSizesRect(LayoutDirection direction)
        {
            RectTransform group = null;
            var children = new RectTransform[4];
            // The edge that the children stack from: the top going down, the bottom going up.
            float edge = direction == LayoutDirection.Negative ? 1 : 0;
            TestKit.LoadScene(() =>
            {
                group = Child("Group", new GameObject("Canvas", typeof(Canvas)).transform);
                (group.anchorMin, group.anchorMax, group.pivot, group.sizeDelta) = (new Vector2(0, edge), new Vector2(1, edge), new Vector2(0.5f, edge), new Vector2(0, 50));
                group.gameObject.AddComponent<ExtendableVerticalOrHorizontalLayoutGroup>().Set("_layoutAxis", LayoutAxis.Vertical)
                    .Set("_layoutDirection", direction).padding = new RectOffset { top = 10, bottom = 5 };
                for (int i = 0; i < 4; i++)
                {
                    var child = children[i] = Child("Child", group);
                    (child.anchorMin, child.anchorMax, child.pivot, child.sizeDelta) = (new Vector2(0.5f, edge), new Vector2(0.5f, edge), new Vector2(0.5f, edge), new Vector2(100, new[] { 100, 50, 0, 30 }[i]));
                    child.gameObject.SetActive(i != 2);
                }
            });

            Engine.RunFrames(2);

            // Stacked from the edge at 10, 10 + 100 = 110 and 110 + 50 = 160, with the sign
            // following the direction; the inactive child takes no place.
            Assert.Equal(new[] { 10f, 110f, 160f }.Select(y => y * (int)direction), new[] { children[0].anchoredPosition.y, children[1].anchoredPosition.y, children[3].anchoredPosition.y });
            // The group grows to 10 + 100 + 50 + 30 + 5 = 195, and the children keep their edge
            // anchors.
            Assert.Equal((195f, edge), (group.rect.size.y, children[0].anchorMin.y));
        }

        private static (TextureOffsetTween Tween, Material Material) TweenScene(bool playOnEnable, int loops, LoopType loopType, Ease ease)
        {
            TextureOffsetTween tween = null;
            RawImage target = null;
            TestKit.LoadScene(() =>
            {
                target = new GameObject("Target").AddComponent<RawImage>();
                // A one-second tween on unscaled time toward offset (1, 0.5).
                var settings = new TweenSettings().Set("_duration", 1f).Set("_loops", loops).Set("_loopType", loopType).Set("_ease", ease)
                    .Set("_playOnEnable", playOnEnable).Set("_ignoreTimescale", true);
                tween = target.gameObject.AddComponent<TextureOffsetTween>().Set("_target", target).Set("_textureOffset", new Vector2(1, 0.5f)).Set("_tweenSettings", settings);
            });
            // The material the RawImage renders with, whose offset the tween moves.
            return (tween, target.materialForRendering);
        }

        [Fact]
        public void TextureOffsetTween_ReachesOffsetOverDurationAndBackwardsReturns()
        {
            var (tween, material) = TweenScene(false, 1, LoopType.Restart, Ease.Linear);

            tween.PlayForward(false);
            // 70 frames pass the one-second duration.
            Engine.RunFrames(70);
            Assert.Equal(new Vector2(1, 0.5f), material.mainTextureOffset);
            tween.PlayBackwards(false);
            Engine.RunFrames(30);
            // 30 frames of the linear reverse bring x halfway back, to 0.5.
            Assert.Equal(0.5f, material.mainTextureOffset.x, 2);
            Engine.RunFrames(40);

            Assert.Equal(Vector2.zero, material.mainTextureOffset);
        }

        [Fact]
        public void TextureOffsetTween_PlaysOnEnableWithLoopsEaseAndUnscaledTime()
        {
            var (_, material) = TweenScene(true, 2, LoopType.Yoyo, Ease.InQuad);
            // Unscaled time keeps the tween moving while time is stopped.
            Time.timeScale = 0;

            Engine.RunFrames(30);
            // 30 frames are half the duration, and InQuad gives 0.5² = 0.25.
            Assert.Equal(0.25f, material.mainTextureOffset.x, 2);
            Engine.RunFrames(45);
            // At 75 frames the tween is a quarter into the yoyo's second loop, which runs back,
            // giving 0.75² = 0.5625.
            Assert.Equal(0.5625f, material.mainTextureOffset.x, 2);
            Engine.RunFrames(60);

            // After both loops the yoyo ends at the start.
            Assert.Equal(Vector2.zero, material.mainTextureOffset);
        }
    }
}
