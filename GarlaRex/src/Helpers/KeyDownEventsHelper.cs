/*
 * Moves keyboard focus from the focused UIElement to the next element in tab order and marks the
 * key event handled when that move succeeds.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarlaRex.Helpers
{
    public struct KeyDownEventsHelper

    {
        public void MoveToNextUIElement(KeyEventArgs e)
        {
            FocusNavigationDirection focusDirection = FocusNavigationDirection.Next;

            TraversalRequest request = new TraversalRequest(focusDirection);

            UIElement elementWithFocus = Keyboard.FocusedElement as UIElement;

            if (elementWithFocus != null)
            {
                // A null e is allowed here, and when no UIElement has focus nothing happens at
                // all.
                if (elementWithFocus.MoveFocus(request))
                    if (e != null)
                        e.Handled = true;
            }
        }
    }
}
