/*
 * Checks two RentaFen components on a ToolTipViewModel by building GameObjects in code and
 * advancing Engine frames by hand. One is a TextBinding that mirrors a view-model property into a
 * Text, and the other is a FadeSegue that ends by deactivating the view.
 */
using RentaFen;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Dice.Tests
{
    public class RentaFenTests
    {
        [Fact]
        public void TextBindingShowsWhatTheViewModelRaises()
        {
            var screen = new GameObject("ToolTip", typeof(RectTransform));
            var viewModel = screen.AddComponent<ToolTipViewModel>();
            var label = new GameObject("State", typeof(RectTransform));
            label.transform.SetParent(screen.transform, false);
            var text = label.AddComponent<Text>();
            // The binding sits on a child of the object that holds the view model and names the
            // property it mirrors.
            label.AddComponent<TextBinding>().propertyName = "CurrentState";

            // A frame must run before the label shows anything; the unset int property appears as
            // 0.
            Engine.RunFrame();
            Assert.Equal("0", text.text);

            viewModel.CurrentState = 2;
            Engine.RunFrame();

            Assert.Equal("2", text.text);
        }

        [Fact]
        public void SegueMovesTheViewOutAndDeactivatesItWhenDone()
        {
            var canvas = new GameObject("Canvas", typeof(RectTransform));
            var screen = new GameObject("ToolTip", typeof(RectTransform));
            screen.transform.SetParent(canvas.transform, false);
            var viewModel = screen.AddComponent<ToolTipViewModel>();
            screen.AddComponent<FadeSegue>().segueTime = 0.1f;
            Engine.RunFrame();

            viewModel.TransitionOut();
            Engine.RunFrame();
            Assert.True(viewModel.IsTransitioning);

            // The wait is three times the 0.1 s segue time, and frames keep running so Time.time
            // advances and the segue can finish.
            var end = Time.time + 0.3f;
            while (Time.time < end)
            {
                System.Threading.Thread.Sleep(5);
                Engine.RunFrame();
            }

            Assert.False(viewModel.IsTransitioning);
            Assert.False(screen.activeSelf);
        }
    }
}
