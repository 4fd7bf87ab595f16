using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace zalviNor.Adorners
{
    /// <summary>
    /// Draws the sort arrow at the right edge of a sorted column header: up for ascending, down
    /// for descending.
    /// </summary>
    public class SortAdorner : Adorner
    {
        private static readonly Geometry AscendingArrow = Geometry.Parse("M 0,5 L 4,0 L 8,5 Z");
        private static readonly Geometry DescendingArrow = Geometry.Parse("M 0,0 L 4,5 L 8,0 Z");

        public SortAdorner(UIElement adornedElement, ListSortDirection direction)
            : base(adornedElement)
        {
            Direction = direction;
            // Clicks go through to the header below.
            IsHitTestVisible = false;
        }

        public ListSortDirection Direction { get; private set; }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            Size size = AdornedElement.RenderSize;
            // Too narrow a header shows no arrow rather than one over its text.
            if (size.Width < 20)
                return;

            drawingContext.PushTransform(new TranslateTransform(size.Width - 14, (size.Height - 5) / 2));
            drawingContext.DrawGeometry(Brushes.Gray, null, Direction == ListSortDirection.Ascending ? AscendingArrow : DescendingArrow);
            drawingContext.Pop();
        }
    }
}
