/*
 * Defines the handler signature for value-change events, receiving the sender and a
 * ValueChangedEventArgs.
 */
namespace eDLT.Controls
{
    public delegate void ValueChangedEventHandler(object sender, ValueChangedEventArgs e);
}
