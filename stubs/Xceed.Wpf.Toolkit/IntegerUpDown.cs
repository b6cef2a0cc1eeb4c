// Stand-in for Xceed.Wpf.Toolkit.IntegerUpDown (the WPF toolkit's integer spin box): only the
// members the arc-dimmer views use. A text box edits Value, kept at least Minimum.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Xceed.Wpf.Toolkit
{
    public class IntegerUpDown : Control
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(int?), typeof(IntegerUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue));
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(int), typeof(IntegerUpDown), new PropertyMetadata(int.MinValue));
        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<object>), typeof(IntegerUpDown));

        static IntegerUpDown()
        {
            // In this stub the template is a bare text box, with none of the spinner buttons that
            // the Xceed IntegerUpDown shows.
            var box = new FrameworkElementFactory(typeof(TextBox));
            box.SetBinding(TextBox.TextProperty, new Binding("Value") { RelativeSource = RelativeSource.TemplatedParent, Mode = BindingMode.TwoWay });
            TemplateProperty.OverrideMetadata(typeof(IntegerUpDown), new FrameworkPropertyMetadata(new ControlTemplate(typeof(IntegerUpDown)) { VisualTree = box }));
        }

        public int? Value { get { return (int?)GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }
        public int Minimum { get { return (int)GetValue(MinimumProperty); } set { SetValue(MinimumProperty, value); } }

        public event RoutedPropertyChangedEventHandler<object> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        private static object CoerceValue(DependencyObject d, object value)
        {
            var spin = (IntegerUpDown)d;
            var v = (int?)value;
            if (v == null) return null;
            if (v < spin.Minimum) return spin.Minimum;
            return v;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var spin = (IntegerUpDown)d;
            spin.RaiseEvent(new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue, ValueChangedEvent));
        }
    }
}
