// Stand-in for the NuGet package MaterialDesignColors: only the palette members that MainWindow
// calls, with the Material palette's green and teal (shade 500).
using System.Collections.Generic;
using System.Windows.Media;

namespace MaterialDesignColors
{
    public enum MaterialDesignColor
    {
        Green,
        Teal
    }

    /// <summary>Cast to MaterialDesignColor, so each value equals the colour of the same name.</summary>
    public enum PrimaryColor
    {
        Green = MaterialDesignColor.Green
    }

    /// <summary>Cast to MaterialDesignColor, so each value equals the colour of the same name.</summary>
    public enum SecondaryColor
    {
        Teal = MaterialDesignColor.Teal
    }

    public static class SwatchHelper
    {
        public static IDictionary<MaterialDesignColor, Color> Lookup { get; } = new Dictionary<MaterialDesignColor, Color>
        {
            { MaterialDesignColor.Green, Color.FromRgb(0x4C, 0xAF, 0x50) },
            { MaterialDesignColor.Teal, Color.FromRgb(0x00, 0x96, 0x88) }
        };
    }
}
