using System;
using System.Windows.Media;

namespace WPF_remote_customize_V0
{
    /// <summary>
    /// One colour-coded mode with seven button slots. The list template binds Name, Color,
    /// dotStroke, IsEdited, IsNotEdited and RemoveVisible, and WPF binds properties, not fields,
    /// so these must stay properties. modeColor is a field used for the sketch.
    /// </summary>
    public class Modes
    {
        //general color amongst all buttons
        public Color modeColor;
        // Control track varaibles for edit/delete function
        public System.Windows.Visibility RemoveVisible { get; set; }
        public System.Windows.Visibility IsNotEdited { get; set; }
        public System.Windows.Visibility IsEdited { get; set; }
        public bool SelectMe { get; set; }

        /// <summary>
        /// When built by the constructor, every button and Color share one brush, so each
        /// assignment recolours that same instance.
        /// </summary>
        public void UpdateColor()
        {
            button1.color.Color = modeColor;
            button2.color.Color = modeColor;
            button3.color.Color = modeColor;
            button4.color.Color = modeColor;
            button5.color.Color = modeColor;
            button6.color.Color = modeColor;
            button7.color.Color = modeColor;
        }
        /// <summary>
        /// A struct: assigning a Button copies it, so a changed copy must be written back to its
        /// field.
        /// </summary>
        public struct Button
        {
            public String hold1;
            public String hold2;
            public String hold3;
            public String letter;
            public String media;
            public int mediaIndex;
            public SolidColorBrush color ;

            // Can always change the color of the key
            public Button(String name, SolidColorBrush brush)
            {
                // Strings start empty, not null, which the label checks against "" rely on.
                hold1 = "";
                hold2 = "";
                hold3 = "";
                letter = "";
                media = "";
                mediaIndex = 0;
                color = brush;
            }
        }

        public Button button1;
        public Button button2;
        public Button button3;
        public Button button4;
        public Button button5;
        public Button button6;
        public Button button7;
        public SolidColorBrush Color {get;set;}
        public SolidColorBrush DotColor { get;set; }  = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
        public SolidColorBrush dotStroke { get; set; } = new SolidColorBrush(System.Windows.Media.Colors.Transparent);

        public string Name { get; set; }

        public Modes(string n, SolidColorBrush brush)
        {
            Name = n;
            Color = brush;
            SelectMe = false;
            RemoveVisible = System.Windows.Visibility.Hidden;
            IsNotEdited = System.Windows.Visibility.Visible;
            IsEdited = System.Windows.Visibility.Hidden;

            button1 = new Button(n,brush);
            button2 = new Button(n,brush);
            button3 = new Button(n,brush);
            button4 = new Button(n,brush);
            button5 = new Button(n,brush);
            button6 = new Button(n,brush);
            button7 = new Button(n,brush);
        }
    }
}
