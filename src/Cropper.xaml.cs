/*
 * Shows an image in a canvas scaled down to fit the control, lays a CropSizer over it, and turns
 * the sizer's box back into image pixels. SetImageFile fixes ScalePercent, sizes the canvas to the
 * scaled image plus a 20-unit border, resets the sizer to cover the whole canvas and loads the
 * preview. GetCropingRegion divides the sizer's position and size by that same ScalePercent.
 * ScalePercent is 0 until SetImageFile runs, so a region is only meaningful after that call.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Drawing;
using System.Windows.Media.Imaging;
using System.IO;

namespace ImageScaler
{
    /// <summary>
    /// Interaction logic for Cropper.xaml
    /// </summary>
    public partial class Cropper : UserControl
    {
        /// <summary>
        /// Factor from image pixels to canvas units: 1 when the image already fits, below 1 when it
        /// was shrunk.
        /// </summary>
        private double ScalePercent { get; set; }

        public string ImageFile { get; set; }

        public Cropper()
        {
            InitializeComponent();

            // Assing current parent of ImageCropper so that it can handle control events
            this.ImageCropper.CanvasParent = this.ImageCanvas;
        }

        public void SetImageFile(string imageFile)
        {
            ImageFile = imageFile;

            double ParentWidth = (double)this.GetValue(Grid.WidthProperty) - 25;
            double ParentHeight = (double)this.GetValue(Grid.HeightProperty) - 25;

            // System.Drawing is used only to read the pixel dimensions; FromFile keeps the file
            // open until the Dispose call below, which runs before DisplayImage opens the file
            // again.
            System.Drawing.Image img = System.Drawing.Image.FromFile(imageFile);

            if (img.Width > ParentWidth || img.Height > ParentHeight)
            {
                // The smaller ratio is used so both sides fit: 2300 x 850 in 575 x 425 gives 0.25
                // and a 595 x 232.5 canvas, with the same 10-pixel border as at scale 1.
                if (ParentHeight / img.Height < ParentWidth / img.Width)
                    ScalePercent = (ParentHeight / img.Height);
                else
                    ScalePercent = (ParentWidth / img.Width);

                this.ImageCanvas.SetValue(Grid.WidthProperty, ScalePercent * img.Width + 20d);
                this.ImageCanvas.SetValue(Grid.HeightProperty, ScalePercent * img.Height + 20d);
            }
            else
            {
                ScalePercent = 1;
                this.ImageCanvas.SetValue(Grid.WidthProperty, img.Width + 20d);
                this.ImageCanvas.SetValue(Grid.HeightProperty, img.Height + 20d);
            }

            ParentWidth = (double)this.ImageCanvas.GetValue(Grid.WidthProperty);
            ParentHeight = (double)this.ImageCanvas.GetValue(Grid.HeightProperty);

            this.imgPreview.SetValue(Grid.WidthProperty, ParentWidth - 20);
            this.imgPreview.SetValue(Grid.HeightProperty, ParentHeight - 20);

            // The sizer starts at the origin covering the whole canvas, border included, so an
            // untouched crop spans the full image.
            this.ImageCropper.SetValue(Grid.WidthProperty, ParentWidth);
            this.ImageCropper.SetValue(Grid.HeightProperty, ParentHeight);

            this.ImageCropper.SetValue(Canvas.LeftProperty, (double)0);
            this.ImageCropper.SetValue(Canvas.TopProperty, (double)0);


            this.MiddleColumn.Width = new GridLength(ParentWidth);
            this.MiddleRow.Height = new GridLength(ParentHeight);

            img.Dispose();

            this.DisplayImage();
        }

        /// <summary>
        /// Keeps the preview 20 units smaller than the canvas whenever the canvas is resized.
        /// </summary>
        private void canvas1_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.imgPreview.Width = e.NewSize.Width - 20;
            this.imgPreview.Height = e.NewSize.Height - 20;
        }

        private void DisplayImage()
        {
            if (!string.IsNullOrEmpty(ImageFile))
            {
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                // OnLoad decodes the whole stream during EndInit, so the stream can be disposed
                // right afterwards without leaving the file locked.
                bitmap.StreamSource = new FileStream(this.ImageFile, FileMode.Open, FileAccess.Read);
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.EndInit();

                this.imgPreview.Source = bitmap;
                bitmap.StreamSource.Dispose();
            }
        }

        /// <summary>
        /// Converts the sizer's canvas box to image pixels: the 20-unit border is removed from
        /// width and height, then all four values are divided by ScalePercent and rounded. At scale
        /// 0.25, a sizer at Left 40, Top 20, 220 by 120 yields X 160, Y 80, 800 by 400.
        /// </summary>
        public Rect GetCropingRegion()
        {
            Rect rect = new Rect();

            rect.Width = (double)ImageCropper.GetValue(Grid.WidthProperty) - 20;
            rect.Height = (double)ImageCropper.GetValue(Grid.HeightProperty) - 20;

            rect.X = (double)ImageCropper.GetValue(Canvas.LeftProperty);
            rect.Y = (double)ImageCropper.GetValue(Canvas.TopProperty);

            rect.Width = Math.Round(rect.Width / ScalePercent);
            rect.Height = Math.Round(rect.Height / ScalePercent);

            rect.X = Math.Round(rect.X / ScalePercent);
            rect.Y = Math.Round(rect.Y / ScalePercent);

            return rect;
        }
    }
}
