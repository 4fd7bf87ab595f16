using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Documents;

using System.Windows.Data;

namespace zalviNor.Adorners
{
    /// <summary>
    /// Adorns a control with a piece of content.
    /// </summary>
    internal class WatermarkAdorner : Adorner
    {
        /// <summary>
        /// Create a watermark adorner
        /// </summary>
        /// <param name="adornedElement">Adornered UI</param>
        /// <param name="watermark">Watermark Object. Usually it could be a string</param>
        public WatermarkAdorner(UIElement adornedElement, object watermark)
            : base(adornedElement)
        {
            // Not hit-testable, so clicks pass through to the adorned control.
            IsHitTestVisible = false;

            this.contentPresenter = new ContentPresenter();
            this.contentPresenter.Content = watermark;
            this.contentPresenter.Opacity = 0.6;
            // Indented by the control's margin plus padding so the watermark lines up with where
            // text starts.
            this.contentPresenter.Margin = new Thickness(this.Control.Margin.Left + this.Control.Padding.Left, 0, 0, 0);
            // ComboBox is an ItemsControl but keeps the left-aligned text placement.
            if (Control is ItemsControl && !(Control is ComboBox))
            {
                // center items in the control (e.g. panel of a ListBox)
                this.contentPresenter.VerticalAlignment = VerticalAlignment.Center;
                this.contentPresenter.HorizontalAlignment = HorizontalAlignment.Center;
            }

            // Hide the control adorner when the adorned element is hidden
            Binding binding = new Binding("IsVisible");
            // Visibility follows the control's IsVisible, so the watermark hides with it.
            binding.Source = adornedElement;
            binding.Converter = new BooleanToVisibilityConverter();
            this.SetBinding(UIElement.VisibilityProperty, binding);
        }

        #region Protected Methods

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return contentPresenter;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            // Here's the secret to getting the adorner to cover the whole control
            this.contentPresenter.Measure(Control.RenderSize);
            return Control.RenderSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // enforce the watermark to cover the client area, not including the border
            this.contentPresenter.Arrange(new Rect(finalSize));
            return finalSize;
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Gets the control that is being adorned.
        /// </summary>
        private Control Control
        {
            // The adorned element must be a Control; the constructor already uses this cast.
            get { return (Control)this.AdornedElement; }
        }

        #endregion // Private Properties

        #region Fields

        private readonly ContentPresenter contentPresenter;

        #endregion // Fields
    }
}
