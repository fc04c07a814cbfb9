// Stand-in for the NuGet package MaterialDesignThemes: only the theme members that MainWindow
// calls. A Theme holds its base theme and colours; nothing here restyles the window.
using System.Windows.Media;

namespace MaterialDesignThemes.Wpf
{
    public interface IBaseTheme
    {
    }

    public class Theme
    {
        private class LightTheme : IBaseTheme
        {
        }

        public static IBaseTheme Light { get; } = new LightTheme();

        public IBaseTheme BaseTheme { get; }
        public Color PrimaryColor { get; }
        public Color SecondaryColor { get; }

        private Theme(IBaseTheme baseTheme, Color primaryColor, Color secondaryColor)
        {
            BaseTheme = baseTheme;
            PrimaryColor = primaryColor;
            SecondaryColor = secondaryColor;
        }

        public static Theme Create(IBaseTheme baseTheme, Color primaryColor, Color secondaryColor)
        {
            return new Theme(baseTheme, primaryColor, secondaryColor);
        }
    }
}
