// Stand-in for AvalonDock (not served here): plain WPF containers that show the panes' content
// side by side, with no docking; an anchorable pane folds and opens.
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace AvalonDock
{
    public class DockingManager : ContentControl
    {
    }
}

namespace AvalonDock.Layout
{
    public class LayoutRoot : ContentControl
    {
    }

    /// <summary>
    /// Lays its panes out in one row (Horizontal) or one column (Vertical) of equal cells.
    /// </summary>
    public class LayoutPanel : UniformGrid
    {
        public Orientation Orientation
        {
            get { return Rows == 1 ? Orientation.Horizontal : Orientation.Vertical; }
            set
            {
                Rows = value == Orientation.Horizontal ? 1 : 0;
                Columns = value == Orientation.Horizontal ? 0 : 1;
            }
        }
    }

    public class LayoutAnchorablePane : Grid
    {
    }

    public class LayoutDocumentPane : Grid
    {
    }

    public class LayoutDocument : ContentControl
    {
    }

    /// <summary>
    /// An expander that starts open: an auto-hidden anchorable is folded, and the user opens or
    /// folds it by its header.
    /// </summary>
    public class LayoutAnchorable : Expander
    {
        public LayoutAnchorable()
        {
            IsExpanded = true;
        }

        public bool IsAutoHidden
        {
            get { return !IsExpanded; }
        }

        public void ToggleAutoHide()
        {
            IsExpanded = !IsExpanded;
        }
    }
}
