using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace wpf_Color_Selector._UserControls
{
    /// <summary>
    /// A colour field that the main window shows to preview and pick a mode's colour.
    /// </summary>
    public partial class UcColorSelector : UserControl
    {
        public UcColorSelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The colour shown under the mouse pointer now. The field itself is rendered, not the
        /// control, whose Canvas.Left and Top would shift the picture.
        /// </summary>
        public Color GetColor()
        {
            int width = (int)ColorField.ActualWidth;
            int height = (int)ColorField.ActualHeight;
            RenderTargetBitmap bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(ColorField);

            System.Windows.Point position = Mouse.GetPosition(ColorField);
            int x = Math.Max(0, Math.Min(width - 1, (int)position.X));
            int y = Math.Max(0, Math.Min(height - 1, (int)position.Y));
            byte[] pixel = new byte[4];
            bitmap.CopyPixels(new System.Windows.Int32Rect(x, y, 1, 1), pixel, 4, 0);
            return Color.FromRgb(pixel[2], pixel[1], pixel[0]);
        }
    }
}
