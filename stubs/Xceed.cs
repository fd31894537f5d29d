// Stand-in for the Xceed WPF toolkit's Spinner: it spins on the mouse wheel and the Up/Down keys.
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace Xceed.Wpf.Toolkit
{
    public enum SpinDirection
    {
        Increase,
        Decrease
    }

    public class SpinEventArgs : EventArgs
    {
        public SpinEventArgs(SpinDirection direction) => Direction = direction;

        public SpinDirection Direction { get; }
    }

    public abstract class Spinner : ContentControl
    {
        public event EventHandler<SpinEventArgs> Spin;

        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            Spin?.Invoke(this, new SpinEventArgs(e.Delta > 0 ? SpinDirection.Increase : SpinDirection.Decrease));
            e.Handled = true;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key != Key.Up && e.Key != Key.Down) return;
            Spin?.Invoke(this, new SpinEventArgs(e.Key == Key.Up ? SpinDirection.Increase : SpinDirection.Decrease));
            e.Handled = true;
        }
    }

    /// <summary>
    /// The toolkit's ButtonSpinner also spins from its up and down buttons; this stub has none.
    /// </summary>
    public class ButtonSpinner : Spinner
    {
    }
}
