/*
 * Checks the shared utility library: the TextField wrapper over text graphics, calling methods by
 * delegate, array, list, enum, string and RectTransform extensions, the main-thread queue, the
 * singleton found in the scene or loaded from resources, and the values that attributes and
 * SceneField keep. Tests that need objects build them in a scene with TestKit.LoadScene, and the
 * rest work on plain values. Label, Ticker and Parts are small helper types that these checks use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VelraVel.Common.Ads.InHouse.Runtime;
using VelraVel.Common.Attributes.Runtime;
using VelraVel.Common.Data.Runtime;
using VelraVel.Common.ExtensionMethods.Runtime;
using VelraVel.Common.Utils.Runtime;
using Xunit;

namespace Library
{
    // A text graphic that is not a Text: TextField reaches it by reflection.
    public class Label : Graphic
    {
        /// <summary>
        /// Named like Text's members so that TextField finds them on a graphic of another type.
        /// </summary>
        public string text { get; set; }

        /// <summary>
        /// A float, unlike Text's int size, so a set value keeps its fraction.
        /// </summary>
        public float fontSize { get; set; }
    }

    // Counts the calls that the MonobehaviourExtension methods make by name.
    public class Ticker : MonoBehaviour
    {
        public int Ticks;

        public void Tick() => Ticks++;
    }

    /// <summary>
    /// Flags with a described member (A), an undescribed one (B), a combined member AB equal to
    /// A|B, and a zero member.
    /// </summary>
    [Flags]
    public enum Parts
    {
        None = 0,
        [Description("Part A")] A = 1,
        B = 2,
        AB = 3,
        C = 4
    }

    public class CommonTests
    {
        [Fact]
        public void TextField_SetsTextAndSizeOnTextAndOtherGraphics()
        {
            TestKit.LoadScene(() => { });
            var text = new GameObject("Text").AddComponent<Text>();
            var label = new GameObject("Label").AddComponent<Label>();
            // The implicit conversion wraps the Text directly.
            TextField textField = text;
            // Finds the text graphic on the object; Label is found although it is not a Text.
            var labelField = TextField.GetTextFieldComponent(label.gameObject);
            // A Text set in the inspector: the hidden Text field stays empty.
            var assigned = new GameObject("Assigned").AddComponent<Text>();
            var assignedField = new TextField().Set("_textAsset", assigned);

            (textField.text, textField.fontSize, labelField.text, labelField.fontSize, assignedField.fontSize) = ("Hi", 20.7f, "Ho", 20.7f, 20.7f);

            // Text's int size cuts 20.7 down to 20, while Label keeps 20.7.
            Assert.Equal(("Hi", 20, "Ho", 20.7f, 20), (text.text, text.fontSize, label.text, label.fontSize, assigned.fontSize));
            // Reading back returns what the graphic holds, so a field backed by a Text reports 20,
            // also when the Text was set in the inspector.
            Assert.Equal(("Hi", 20f, "Ho", 20.7f, 20f), (textField.text, textField.fontSize, labelField.text, labelField.fontSize, assignedField.fontSize));
        }

        [Fact]
        public void TextField_EqualsNullOnlyWithoutGraphic()
        {
            TestKit.LoadScene(() => { });

            // A TextField with no graphic compares equal to null through its own equality.
            Assert.True(new TextField() == null);
            // An object without a text graphic yields a value that equals null.
            Assert.True(TextField.GetTextFieldComponent(new GameObject("Empty")) == null);
            // A null object yields a real null reference.
            Assert.Null(TextField.GetTextFieldComponent(null));
            Assert.False(new TextField(new GameObject("Label").AddComponent<Label>()) == null);
            // The equality holds from either side of the comparison.
            Assert.False(null == (TextField)new GameObject("Text").AddComponent<Text>());
        }

        [Fact]
        public void MonobehaviourExtension_InvokesByMethodInScene()
        {
            Ticker once = null, repeating = null;
            TestKit.LoadScene(() =>
            {
                once = new GameObject("Once").AddComponent<Ticker>();
                repeating = new GameObject("Repeating").AddComponent<Ticker>();
            });

            once.Invoke(once.Tick, 0.5f);
            // The first tick comes at 0.1 s and then one every 0.2 s: ticks at 0.1, 0.3, 0.5, 0.7
            // and 0.9 s make the 5 counted, so these 60 frames end at or after 0.9 s and before
            // 1.1 s.
            repeating.InvokeRepeating(repeating.Tick, 0.1f, 0.2f);
            Engine.RunFrames(60);
            // Cancelled by the same method, so the next 60 frames add no ticks.
            repeating.CancelInvoke(repeating.Tick);
            Engine.RunFrames(60);

            Assert.Equal(1, once.Ticks);
            Assert.Equal(5, repeating.Ticks);
        }

        [Fact]
        public void ArrayAndListExtensions_FindAndSwap()
        {
            var array = new[] { "a", "b", "c" };
            var jagged = new[] { new[] { 1, 2 }, new[] { 3, 4 } };
            var list = new List<int> { 1, 2, 3 };

            Assert.Equal(2, array.IndexOf("c"));
            Assert.Equal(-1, array.IndexOf("d"));
            // The out form returns whether the value was found and gives its index.
            Assert.True(array.IndexOf("b", out int index) && index == 1);
            Assert.False(array.IndexOf("d", out index));
            // On a jagged array the result is {row, column}: 3 is at row 1, column 0, and a miss
            // gives -1 for both.
            Assert.Equal(new[] { 1, 0 }, jagged.IndexOf(3));
            Assert.Equal(new[] { -1, -1 }, jagged.IndexOf(5));

            // Swap(0, 2) gives 3, 2, 1; the swaps with index 3 and -1 fall outside the list and
            // leave it unchanged without throwing.
            list.Swap(0, 2);
            list.Swap(1, 3);
            list.Swap(-1, 0);
            Assert.Equal(new[] { 3, 2, 1 }, list);
        }

        [Fact]
        public void EnumExtension_DescriptionsAndFlags()
        {
            // A described member returns its description, and any other member returns its name.
            Assert.Equal("Part A", Parts.A.GetDescription());
            Assert.Equal("B", Parts.B.GetDescription());
            Assert.Equal(Parts.A, EnumExtension.GetValueFromDescription<Parts>("Part A"));
            // C has no description, so its name matches.
            Assert.Equal(Parts.C, EnumExtension.GetValueFromDescription<Parts>("C"));
            Assert.Equal(AdSize.MobileLeaderboard, EnumExtension.GetValueFromDescription<AdSize>("1024x160"));
            // A is not found by its name because it has a description, and the failed match throws
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => EnumExtension.GetValueFromDescription<Parts>("A"));
            // int is not an enum, which throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => EnumExtension.GetValueFromDescription<int>("1"));

            // A|B|C is 7. GetFlags names defined members that cover it, here AB (3) and C (4),
            // while GetIndividualFlags lists the single-bit members A, B and C.
            Assert.Equal(new Enum[] { Parts.AB, Parts.C }, (Parts.A | Parts.B | Parts.C).GetFlags());
            Assert.Equal(new Enum[] { Parts.A, Parts.B, Parts.C }, (Parts.A | Parts.B | Parts.C).GetIndividualFlags());
            // Zero gives the zero member; bit 8, which no member defines, gives nothing.
            Assert.Equal(new Enum[] { Parts.None }, Parts.None.GetFlags());
            Assert.Empty(((Parts)8).GetFlags());
        }

        [Theory]
        [InlineData("ThisIsATest", true, "This Is A Test")]
        [InlineData("HTMLPage", true, "HTML Page")]
        [InlineData("HTMLPage", false, "HTMLPage")]
        [InlineData("Already Spaced", true, "Already Spaced")]
        [InlineData(null, true, "")]
        public void StringExtension_AddsSpaceBeforeCapitals(string text, bool preserveAcronyms, string expected)
        {
            // A run of capitals stays together when preserveAcronyms is set; null becomes empty,
            // and text that already has spaces is unchanged.
            Assert.Equal(expected, text.AddSpaceBeforeCapitalLetter(preserveAcronyms));
        }

        [Fact]
        public void RectTransformExtension_SetSizeKeepsPivotPlace()
        {
            RectTransform rect = null;
            TestKit.LoadScene(() =>
            {
                rect = new GameObject("Rect", typeof(RectTransform)).GetComponent<RectTransform>();
                rect.SetParent(new GameObject("Canvas", typeof(Canvas)).transform);
            });
            // With the pivot at the bottom right corner, the width grows leftward and the height
            // upward.
            rect.pivot = new Vector2(1, 0);

            rect.SetWidth(300);
            rect.SetHeight(50);

            Assert.Equal(new Vector2(300, 50), rect.rect.size);
            Assert.Equal(Vector2.zero, rect.anchoredPosition);
            // Pivot x 1 and width 300 put the left edge at -300·1 = -300 and the right edge at
            // 300·(1-1) = 0; pivot y 0 puts the bottom at 0 and the top at 50.
            Assert.Equal((new Vector2(-300, 0), new Vector2(0, 50)), (rect.offsetMin, rect.offsetMax));
        }

        [Fact]
        public void MainThreadHelper_KeptAcrossLoadsRunsQueuedActionsOnMainThreadNextFrame()
        {
            TestKit.LoadScene(() => { });
            var helper = MainThreadHelper.Instance;
            // The helper survives a scene load as the same instance.
            SceneManager.LoadScene(0);
            Engine.RunFrame();
            Assert.Same(helper, MainThreadHelper.Instance);
            // ranOn stays 0 until the queued action runs.
            int mainThread = Thread.CurrentThread.ManagedThreadId, ranOn = 0;
            var other = new Thread(() =>
            {
                // A null action goes into the queue next to a real one, and the real one still
                // runs.
                MainThreadHelper.Enqueue(null);
                MainThreadHelper.Enqueue(() => ranOn = Thread.CurrentThread.ManagedThreadId);
            });
            other.Start();
            other.Join();

            // Queued actions wait for the main thread's next frame instead of running on the
            // thread that queued them.
            Assert.Equal(0, ranOn);
            Engine.RunFrame();
            Assert.Equal(mainThread, ranOn);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Singleton_FoundInSceneElseLoadedFromResources_SecondDestroysItself(bool inScene)
        {
            InHouseAdsManager placed = null;
            TestKit.LoadScene(() =>
            {
                // The resource that the singleton instantiates when the scene holds none.
                Resources.Register("In House Ad Manager", new GameObject("In House Ad Manager").AddComponent<InHouseAdsManager>());
                if (inScene)
                {
                    placed = new GameObject("Placed").AddComponent<InHouseAdsManager>();
                }
            });

            // The first access gives the placed object if there is one, else a clone of the
            // resource.
            var instance = InHouseAdsManager.Instance;
            var second = new GameObject("Second").AddComponent<InHouseAdsManager>();
            // The second manager destroys itself within one frame and leaves the first as
            // Instance.
            Engine.RunFrame();

            Assert.Equal(inScene ? "Placed" : "In House Ad Manager(Clone)", instance.name);
            Assert.Same(instance, InHouseAdsManager.Instance);
            Assert.True(second == null);
            UnityEngine.Object.Destroy(instance.gameObject);
            Engine.RunFrame();
            // Destroying the instance clears its events.
            Assert.Null(instance.OnAdLoadedEvent);
        }

        [Fact]
        public void AttributesAndSceneField_HoldGivenValues()
        {
            var (button, slider, light) = (new ButtonAttribute("Go"), new MinMaxSliderAttribute(0, 10), new TrafficLightToggleAttribute("red"));

            // Given only a name, the mode defaults to AlwaysEnabled.
            Assert.Equal(("Go", ButtonMode.AlwaysEnabled), (button.Name, button.Mode));
            // The step defaults to 0.01.
            Assert.Equal((0f, 10f, .01f), (slider.Min, slider.Max, slider.Step));
            // The colour name becomes a path under TrafficLights, and the off texture is fixed.
            Assert.Equal(("TrafficLights/red", "TrafficLights/lightOff"), (light.OnTexture, light.OffTexture));
            Assert.Equal("This field is required.", new RequiredAttribute().Message);
            Assert.Equal("png", new FilePathAttribute("png").ExtensionFilter);
            Assert.Equal(5, new ScriptExecutionOrderAttribute(5).Order);
            Assert.Equal(typeof(Text), new DisallowMultipleComponentOfTypeAttribute(typeof(Text)).ForbiddenType);
            // SceneField converts to its scene index.
            Assert.Equal(3, (int)new SceneField().Set("_sceneIndex", 3));
        }
    }
}
