using System;

namespace ImageScaler.Example
{
    /// <summary>
    /// Opens the crop dialog on the image file given as the first argument.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            CropWindow window = new CropWindow();
            window.SetImageFile(args[0]);
            window.ShowDialog();
        }
    }
}
