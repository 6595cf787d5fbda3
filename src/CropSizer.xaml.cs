/*
 * Lets the user resize and move a crop box on a Canvas by dragging its handle rectangles. Each
 * handler rewrites this control's Width, Height and Canvas.Left/Top from the pointer position in
 * CanvasParent. Pressing the left button on a rectangle captures the mouse, so that rectangle's
 * MouseMove handler keeps firing during the drag, and releasing the button frees it. Edge handlers
 * either pin the opposite edge and set the size, or move Left/Top and change the size by the same
 * amount so the far edge stays put. A resize that would make a side smaller than minimumImageSize
 * or leave the parent canvas is skipped, not clamped. CanvasParent must be set before any drag, as
 * Cropper does in its constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ImageScaler
{
    /// <summary>
    /// Interaction logic for CropSizer.xaml
    /// </summary>
    public partial class CropSizer : UserControl
    {
        /// <summary>
        /// Smallest width or height, in canvas units, that a resize may leave; a drag below it
        /// leaves the box unchanged rather than snapping it to 50.
        /// </summary>
        private const double minimumImageSize = 50;

        /// <summary>
        /// Canvas whose coordinates every position is measured in, and whose Width and Height bound
        /// the resizes.
        /// </summary>
        public Canvas CanvasParent { get; set; }

        public CropSizer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Capturing keeps mouse events routed to this rectangle even when a fast drag leaves it,
        /// so its MouseMove handler keeps tracking until the button goes up.
        /// </summary>
        private void r_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ((System.Windows.Shapes.Rectangle)sender).CaptureMouse();
        }

        private void r_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ((System.Windows.Shapes.Rectangle)sender).ReleaseMouseCapture();
        }

        /// <summary>
        /// Moves the right edge while Left stays fixed, so width becomes pointer X minus Left; for
        /// example, Left 100 and X 400 give width 300. An X past the parent width, or closer than
        /// 50 to Left, is ignored.
        /// </summary>
        private void r_6_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                double xDragPosition = e.GetPosition(CanvasParent).X;

                // Grid.WidthProperty is the inherited FrameworkElement Width, so this reads the
                // canvas Width that Cropper sets explicitly.
                double ParentWidth = (double)CanvasParent.GetValue(Grid.WidthProperty);
                double Current_Left = (double)this.GetValue(Canvas.LeftProperty);

                if (xDragPosition <= ParentWidth && xDragPosition - Current_Left >= minimumImageSize)
                {
                    this.Width = xDragPosition - Current_Left;
                }
            }
        }

        /// <summary>
        /// Moves the bottom edge by the same rule as the right edge, using pointer Y, Top and the
        /// parent height.
        /// </summary>
        private void r_8_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                double YDragPosition = e.GetPosition(CanvasParent).Y;

                double ParentHeight = (double)CanvasParent.GetValue(Grid.HeightProperty);
                double CurrentTop = (double)this.GetValue(Canvas.TopProperty);

                if (YDragPosition <= ParentHeight && YDragPosition - CurrentTop >= minimumImageSize)
                {
                    this.Height = YDragPosition - CurrentTop;
                }
            }
        }

        /// <summary>
        /// Moves the top edge while the bottom stays put: the new height is old Top minus Y plus
        /// old height, and Top becomes Y. For example, Top 100, height 200 and Y 60 give height 240
        /// with the bottom still at 300; Y 260 would leave 40 and is ignored.
        /// </summary>
        private void r_2_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                double YDragPosition = e.GetPosition(CanvasParent).Y;

                double CurrentHeight = (double)this.GetValue(Grid.HeightProperty);
                double CurrentTop = (double)this.GetValue(Canvas.TopProperty);

                if (YDragPosition >= 0 && CurrentTop - YDragPosition + CurrentHeight >= minimumImageSize)
                {
                    this.Height = CurrentTop - YDragPosition + CurrentHeight;
                    this.SetValue(Canvas.TopProperty, YDragPosition);
                }
            }
        }

        /// <summary>
        /// Moves the left edge by the top-edge rule: Left 100, width 300 and X 60 give width 340
        /// and Left 60, keeping the right edge at 400. Dragging left of 0 is ignored.
        /// </summary>
        private void r_4_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                double xDragPosition = e.GetPosition(CanvasParent).X;

                double CurrentWidth = (double)this.GetValue(Grid.WidthProperty);
                double CurrentLeft = (double)this.GetValue(Canvas.LeftProperty);

                if (xDragPosition >= 0 && CurrentLeft - xDragPosition + CurrentWidth >= minimumImageSize)
                {
                    this.Width = CurrentLeft - xDragPosition + CurrentWidth;
                    this.SetValue(Canvas.LeftProperty, xDragPosition);
                }
            }
        }

        /// <summary>
        /// Moves the box without resizing it, centring it on the pointer; for example, X 300 with
        /// width 200 gives Left 200.
        /// </summary>
        private void r_5_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                double xDragPosition = e.GetPosition(CanvasParent).X;
                double YDragPosition = e.GetPosition(CanvasParent).Y;

                double CurrentWidth = (double)this.GetValue(Grid.WidthProperty);
                double CurrentHeight = (double)this.GetValue(Grid.HeightProperty);

                double ParentWidth = (double)CanvasParent.GetValue(Grid.WidthProperty);
                double ParentHeight = (double)CanvasParent.GetValue(Grid.HeightProperty);

                double CurrLeft = xDragPosition - CurrentWidth / 2;
                double CurrTop = YDragPosition - CurrentHeight / 2;

                // Each axis is checked on its own, so near a border the box still follows the
                // pointer along the other axis instead of stopping entirely.
                if (CurrLeft >= 0 && CurrLeft + CurrentWidth <= ParentWidth)
                    this.SetValue(Canvas.LeftProperty, CurrLeft);
                if (CurrTop >= 0 && CurrTop + CurrentHeight <= ParentHeight)
                    this.SetValue(Canvas.TopProperty, CurrTop);
            }
        }

        /// <summary>
        /// Drags the bottom-right corner by applying the bottom-edge rule and then the right-edge
        /// rule, accepting or rejecting each axis separately.
        /// </summary>
        private void r_9_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                double YDragPosition = e.GetPosition(CanvasParent).Y;

                double ParentHeight = (double)CanvasParent.GetValue(Grid.HeightProperty);
                double CurrentTop = (double)this.GetValue(Canvas.TopProperty);

                if (YDragPosition <= ParentHeight && YDragPosition - CurrentTop >= minimumImageSize)
                {
                    this.Height = YDragPosition - CurrentTop;
                }

                double xDragPosition = e.GetPosition(CanvasParent).X;

                double ParentWidth = (double)CanvasParent.GetValue(Grid.WidthProperty);
                double CurrentLeft = (double)this.GetValue(Canvas.LeftProperty);

                if (xDragPosition <= ParentWidth && xDragPosition - CurrentLeft >= minimumImageSize)
                {
                    this.Width = xDragPosition - CurrentLeft;
                }
            }
        }

        /// <summary>
        /// Drags the bottom-left corner by applying the left-edge rule and then the bottom-edge
        /// rule, each one independently.
        /// </summary>
        private void r_7_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                double xDragPosition = e.GetPosition(CanvasParent).X;

                double CurrentWidth = (double)this.GetValue(Grid.WidthProperty);
                double CurrentLeft = (double)this.GetValue(Canvas.LeftProperty);

                if (xDragPosition >= 0 && CurrentLeft - xDragPosition + CurrentWidth >= minimumImageSize)
                {
                    this.Width = CurrentLeft - xDragPosition + CurrentWidth;
                    this.SetValue(Canvas.LeftProperty, xDragPosition);

                }

                double YDragPosition = e.GetPosition(CanvasParent).Y;

                double ParentHeight = (double)CanvasParent.GetValue(Grid.HeightProperty);
                double CurrentTop = (double)this.GetValue(Canvas.TopProperty);

                if (YDragPosition <= ParentHeight && YDragPosition - CurrentTop >= minimumImageSize)
                {
                    this.Height = YDragPosition - CurrentTop;
                }
            }
        }

        /// <summary>
        /// Drags the top-left corner with the left-edge and then the top-edge rule, so both Left
        /// and Top can move while the bottom-right corner stays fixed.
        /// </summary>
        private void r_1_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                double xDragPosition = e.GetPosition(CanvasParent).X;

                double CurrentWidth = (double)this.GetValue(Grid.WidthProperty);
                double CurrentLeft = (double)this.GetValue(Canvas.LeftProperty);

                if (xDragPosition >= 0 && CurrentLeft - xDragPosition + CurrentWidth >= minimumImageSize)
                {
                    this.Width = CurrentLeft - xDragPosition + CurrentWidth;
                    this.SetValue(Canvas.LeftProperty, xDragPosition);

                }

                double YDragPosition = e.GetPosition(CanvasParent).Y;

                double CurrentHeight = (double)this.GetValue(Grid.HeightProperty);
                double CurrentTop = (double)this.GetValue(Canvas.TopProperty);

                if (YDragPosition >= 0 && CurrentTop - YDragPosition + CurrentHeight >= minimumImageSize)
                {
                    this.Height = CurrentTop - YDragPosition + CurrentHeight;
                    this.SetValue(Canvas.TopProperty, YDragPosition);
                }
            }
        }

        /// <summary>
        /// Drags the top-right corner with the top-edge and then the right-edge rule; Top and
        /// Height change while Left stays fixed.
        /// </summary>
        private void r_3_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                double YDragPosition = e.GetPosition(CanvasParent).Y;

                double CurrentHeight = (double)this.GetValue(Grid.HeightProperty);
                double CurrentTop = (double)this.GetValue(Canvas.TopProperty);

                if (YDragPosition >= 0 && CurrentTop - YDragPosition + CurrentHeight >= minimumImageSize)
                {
                    this.Height = CurrentTop - YDragPosition + CurrentHeight;
                    this.SetValue(Canvas.TopProperty, YDragPosition);
                }

                double xDragPosition = e.GetPosition(CanvasParent).X;

                double ParentWidth = (double)CanvasParent.GetValue(Grid.WidthProperty);
                double CurrentLeft = (double)this.GetValue(Canvas.LeftProperty);

                if (xDragPosition <= ParentWidth && xDragPosition - CurrentLeft >= minimumImageSize)
                {
                    this.Width = xDragPosition - CurrentLeft;
                }
            }
        }
    }
}
