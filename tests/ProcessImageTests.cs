/*
 * Checks that CropImage crops in place: it saves a blue bitmap with two marked pixels to a
 * temporary file, crops that file, then reopens it to check size, pixel positions and format.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using Xunit;

namespace ImageScaler.Tests
{
    public class ProcessImageTests
    {
        [Fact]
        public void CropImage_WritesTheRegionOverTheFileInItsOwnFormat()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bmp");
            using (Bitmap image = new Bitmap(8, 6))
            {
                using (Graphics graphics = Graphics.FromImage(image))
                {
                    graphics.Clear(Color.Blue);
                }
                image.SetPixel(2, 1, Color.Red);
                image.SetPixel(4, 3, Color.Lime);
                image.Save(file, ImageFormat.Bmp);
            }

            try
            {
                // The region covers source columns 2 to 5 and rows 1 to 3, so source (2,1) moves
                // to (0,0) and (4,3) moves to (2,2).
                ProcessImage.CropImage(file, new Rect(2, 1, 4, 3));

                using (Bitmap result = new Bitmap(file))
                {
                    Assert.Equal(4, result.Width);
                    Assert.Equal(3, result.Height);
                    Assert.Equal(Color.Red.ToArgb(), result.GetPixel(0, 0).ToArgb());
                    Assert.Equal(Color.Lime.ToArgb(), result.GetPixel(2, 2).ToArgb());
                    // This is source (5,3), the region's last column, which stays blue.
                    Assert.Equal(Color.Blue.ToArgb(), result.GetPixel(3, 2).ToArgb());
                    Assert.Equal(ImageFormat.Bmp.Guid, result.RawFormat.Guid);
                }
            }
            finally
            {
                // Runs even when an assertion fails, so the temporary file is removed.
                File.Delete(file);
            }
        }
    }
}
