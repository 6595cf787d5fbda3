using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;

namespace ImageScaler
{
    /// <summary>
    /// File work behind the crop dialog.
    /// </summary>
    public static class ProcessImage
    {
        /// <summary>
        /// Crops the image in imageFile to region, given in original-image pixels as
        /// Cropper.GetCropingRegion returns it, and writes the result over the same file in the
        /// file's own format.
        /// </summary>
        public static void CropImage(string imageFile, Rect region)
        {
            Rectangle area = new Rectangle((int)region.X, (int)region.Y, (int)region.Width, (int)region.Height);
            ImageFormat format;

            using (Bitmap cropped = new Bitmap(area.Width, area.Height))
            {
                // The source is released before its file is written over.
                using (Image source = Image.FromFile(imageFile))
                using (Graphics graphics = Graphics.FromImage(cropped))
                {
                    format = source.RawFormat;
                    graphics.DrawImage(source, new Rectangle(0, 0, area.Width, area.Height), area, GraphicsUnit.Pixel);
                }

                cropped.Save(imageFile, format);
            }
        }
    }
}
