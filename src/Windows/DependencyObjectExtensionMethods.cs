/*
 * Lazily walks a visual tree depth-first and yields each descendant of type T in pre-order.
 */
using System.Windows;
using System.Windows.Media;

namespace Lumisoft.Windows;
public static class DependencyObjectExtensionMethods
{
    public static IEnumerable<T> FindVisualChildrenByType<T>( this DependencyObject parent )
        where T : DependencyObject
    {
        // Confirm parent is valid.
        if (parent == null) yield break;

        var childrenCount = VisualTreeHelper.GetChildrenCount( parent );

        // For example, a parent with children A (a T) and B, where B holds C (a T), yields A and
        // then C.
        for (var i = 0; i < childrenCount; i++)
        {
            var curChild = VisualTreeHelper.GetChild( parent, i );

            if (curChild is T t)
                yield return t;

            // The search recurses even below a match, so T elements nested inside a T are also
            // returned.
            foreach (var childOfChild in FindVisualChildrenByType<T>( curChild ))
                yield return childOfChild;
        }
    }
}
