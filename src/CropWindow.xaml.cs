/*
 * Dialog that forwards an image path to its Cropper. button1 passes the file and the Cropper's
 * region, in image pixels, to ProcessImage.CropImage and closes; button2 closes without cropping.
 */
using System.Windows;

namespace ImageScaler
{
    /// <summary>
    /// Interaction logic for CropWindow.xaml
    /// </summary>
    public partial class CropWindow : Window
    {
        public CropWindow()
        {
            InitializeComponent();
        }

        public void SetImageFile(string imageFile)
        {
            this.ImageCropper.SetImageFile(imageFile);
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            ProcessImage.CropImage(ImageCropper.ImageFile, ImageCropper.GetCropingRegion());
            this.Close();
        }
    }
}
