// Stand-in for the Extended WPF Toolkit's IntegerUpDown (WPFToolkit.Extended.dll, not served by any
// registry), written from the program's callers: a text box holding a whole number, Value and Minimum,
// the Up and Down keys step it (not below Minimum), ValueChanged is raised when it changes.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/winfx/2006/xaml/presentation/toolkit/extended", "Microsoft.Windows.Controls")]

namespace Microsoft.Windows.Controls
{
    /// <summary>
    /// Unlike the toolkit's IntegerUpDown, which has spinner buttons, a Maximum and an Increment,
    /// this stub is a plain text box stepped by one only with the Up and Down keys.
    /// </summary>
    public class IntegerUpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(int?), typeof(IntegerUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(int), typeof(IntegerUpDown),
            new PropertyMetadata(int.MinValue));

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<object>), typeof(IntegerUpDown));

        public int? Value
        {
            get { return (int?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public int Minimum
        {
            get { return (int)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<object> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var upDown = (IntegerUpDown)d;
            if (!Equals(Numero(upDown.Text), e.NewValue))
                upDown.Text = e.NewValue == null ? "" : e.NewValue.ToString();
            upDown.RaiseEvent(new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue, ValueChangedEvent));
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            int? valor = Numero(Text);
            if (Value != valor)
                Value = valor;
        }

        private static int? Numero(string texto)
        {
            int numero;
            return int.TryParse(texto, out numero) ? (int?)numero : null;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                Value = System.Math.Max((Value ?? 0) + (e.Key == Key.Up ? 1 : -1), Minimum);
                e.Handled = true;
            }
            base.OnPreviewKeyDown(e);
        }
    }
}
