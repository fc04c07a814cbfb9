/*
 * Edits a list of colour-coded modes, each holding seven button slots, and turns that list into an
 * Arduino sketch that it uploads to a board through a command line. The modes list is the shared
 * model: the list view binds to it, indexOfFocus says which mode the seven previews and the button
 * dialog act on, and currentButton holds a copy of one slot while the dialog edits it. Clicking a
 * preview copies the slot and fills the dialog, and confirming writes the copy back and redraws
 * that preview. Profiles are stored as JSON, autosaved on close and reloaded on load, and serial
 * port names are polled every five seconds.
 */
using MaterialDesignColors;
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace WPF_remote_customize_V0
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Which of the seven slots (1 to 7) the button dialog is editing; each ButtonNPrev handler
        /// sets it, and the switch in SetCurrentButton reads it to choose where currentButton is
        /// written back.
        /// </summary>
        int buttonIndex;
        /// <summary>
        /// indexOfFocus is the mode that the previews, the button dialog and ColorPicker2 act on,
        /// and ListView_SelectionChanged keeps it in step with the list selection; draggedItem is
        /// the list index seen when a drag enters the list.
        /// </summary>
        int indexOfFocus, draggedItem;
        /// <summary>
        /// True while a mode row is in edit mode; clicking the colour dot opens ColorPicker2 only
        /// while this is set.
        /// </summary>
        bool editing;
        /// <summary>
        /// Colour shared by the new-mode dialog, the selected mode and the round preview; the
        /// picker move handlers overwrite it on every mouse move, so it holds the last colour under
        /// the pointer even without a click.
        /// </summary>
        Color currentColor = Colors.Azure;
        /// <summary>
        /// Brush of the round preview; handlers change its colour by replacing GradientStops[0], so
        /// the colour stop must stay the first one added.
        /// </summary>
        RadialGradientBrush previewColor = new RadialGradientBrush();
        ModesList modes;
        /// <summary>
        /// Text the first preview shows until UpdatePreview replaces it when the first mode is
        /// selected.
        /// </summary>
        string button1Preview = "ABC";
        /// <summary>
        /// Key names offered in the three hold boxes; FormatButton turns each one into a KEY_
        /// identifier by its spelling, so the text must follow that naming.
        /// </summary>
        List<string> holdOptions = new List<string>();
        /// <summary>
        /// MediaOptions and MediaCodes are parallel lists: the media box's SelectedIndex, stored as
        /// mediaIndex, picks the code at the same position, so both lists must keep the same order
        /// and length.
        /// </summary>
        List<string> MediaOptions = new List<string>();
        List<string> MediaCodes = new List<string>();
        string cmdGarbage = string.Empty;
        /// <summary>
        /// Working copy of one button slot; Modes.Button is a struct, so assigning a slot to it
        /// copies the values, and changes reach the mode only when SetCurrentButton assigns the
        /// copy back.
        /// </summary>
        Modes.Button currentButton = new Modes.Button();
        Modes currentMode;
        public MainWindow()
        {
            PrimaryColor primary = PrimaryColor.Green;
            Color primaryColor = SwatchHelper.Lookup[(MaterialDesignColor)primary];
            SecondaryColor secondary = SecondaryColor.Teal;
            Color secondaryColor = SwatchHelper.Lookup[(MaterialDesignColor)secondary];
            IBaseTheme baseTheme = Theme.Light;
            InitializeComponent();
            Theme.Create(baseTheme, primaryColor, secondaryColor);

            // Start with one red mode so the list has an entry to select; its remove icon is shown
            // because it is the mode selected at the end of the constructor.
            modes = new ModesList();
            Modes defaultMode = new Modes("Empty", new SolidColorBrush(Colors.Red));
            // modeColor is set apart from the brush because GenerateTextFile and the selection
            // handler read the colour from modeColor, not from the brush.
            defaultMode.modeColor = Colors.Red;
            defaultMode.RemoveVisible = System.Windows.Visibility.Visible;
            modes.Add(defaultMode);

            // Modes raises no change notifications, so the handlers below call
            // ListView.Items.Refresh after they change a mode's bound properties.
            ListView.ItemsSource = modes;

            Button1Prev.Content = button1Preview;

            TimeSpan delayStart = TimeSpan.FromSeconds(5);
            TimeSpan repeat = TimeSpan.FromSeconds(5);
            // Not awaited, so the loop runs alongside the window: the first tick comes after five
            // seconds and then one every five seconds, with no cancellation. It starts on the UI
            // thread, so each tick resumes there and OnTick may touch PortsComboBox.
            RunPeriodicAsync(OnTick, delayStart, repeat, CancellationToken.None);

            // Must run before the dialog is used: it fills the three hold boxes and the media box
            // and builds MediaCodes, which FormatButton indexes.
            PopulateHoldOptions();
            HoldOptionsComboBox1.UpdateLayout();

            //initial colors
            // Color preview---------------------
            previewColor.GradientOrigin = new Point(0.5, 0.5);
            previewColor.Center = new Point(0.5, 0.5);
            previewColor.RadiusX = 0.5;
            previewColor.RadiusY = 0.5;
            previewColor.GradientStops.Add(new System.Windows.Media.GradientStop(currentColor, 1));
            // A second, fully transparent stop at the same offset; only stop 0 is ever replaced
            // later.
            previewColor.GradientStops.Add(new System.Windows.Media.GradientStop(Color.FromArgb(0, 0, 0, 0), 1));
            ColorPreview.Fill = previewColor;

            //------------------------------------

            previewColor.GradientStops[0] = new System.Windows.Media.GradientStop(Colors.Red, 1);
            ColorPreview.Fill = previewColor;
            // Selecting the first mode runs ListView_SelectionChanged, which shows its remove icon
            // and fills the seven previews through UpdatePreview.
            ListView.SelectedIndex = 0;
        }

        /// <summary>
        /// Fills the option lists and the combo boxes, once, from the constructor. Each list starts
        /// with an empty entry meaning no choice. The previews and FormatButton skip that entry,
        /// and it keeps index 0 of MediaCodes empty to match the empty media choice.
        /// </summary>
        private void PopulateHoldOptions()
        {
            #region holdOptions
            //for modifier keys
            holdOptions.Add(""); //no modifier

            holdOptions.Add("Left Ctrl");
            holdOptions.Add("Left Shift");
            holdOptions.Add("Left Alt");
            holdOptions.Add("Left GUI");

            holdOptions.Add("Right Ctrl");
            holdOptions.Add("Right Shift");
            holdOptions.Add("Right Alt");
            holdOptions.Add("Right GUI");

            holdOptions.Add("Up Arrow");
            holdOptions.Add("Down Arrow");
            holdOptions.Add("Left Arrow");
            holdOptions.Add("Right Arrow");
            holdOptions.Add("Backspace");
            holdOptions.Add("Tab");
            holdOptions.Add("Return"); //Enter
            holdOptions.Add("Esc");
            holdOptions.Add("Insert");
            holdOptions.Add("Delete");
            holdOptions.Add("Page Up");
            holdOptions.Add("Page Down");
            holdOptions.Add("Home");
            holdOptions.Add("End");
            holdOptions.Add("Caps Lock");
            holdOptions.Add("F1");
            holdOptions.Add("F2");
            holdOptions.Add("F3");
            holdOptions.Add("F4");
            holdOptions.Add("F5");
            holdOptions.Add("F6");
            holdOptions.Add("F7");
            holdOptions.Add("F8");
            holdOptions.Add("F9");
            holdOptions.Add("F10");
            holdOptions.Add("F11");
            holdOptions.Add("F12");
            #endregion
            // The same list fills all three hold boxes, so any key can be chosen in any of the
            // three positions.
            foreach (string input in holdOptions)
            {
                HoldOptionsComboBox1.Items.Add(input);
                HoldOptionsComboBox2.Items.Add(input);
                HoldOptionsComboBox3.Items.Add(input);
            }

            MediaOptions.Add("");
            MediaOptions.Add("Volume Up");
            MediaOptions.Add("Volume Down");
            MediaOptions.Add("Volume Mute");
            MediaOptions.Add("Play/Pause");
            MediaOptions.Add("Stop");
            MediaOptions.Add("Next");
            MediaOptions.Add("Previous");
            MediaOptions.Add("Fast Forward");
            MediaOptions.Add("Rewind");
            MediaOptions.Add("Broswer Back");
            MediaOptions.Add("Broswer Forward");
            MediaOptions.Add("Broswer Refresh");
            MediaOptions.Add("Broswer Home");
            MediaOptions.Add("Broswer Bookmarks");

            foreach (string input in MediaOptions)
            {
                MediaOptionsComboBox.Items.Add(input);
            }

            // Same order as MediaOptions: Volume Up sits at index 1 in both, so choosing it stores
            // mediaIndex 1 and FormatButton writes MEDIA_VOLUME_UP.
            MediaCodes.Add("");
            MediaCodes.Add("MEDIA_VOLUME_UP");
            MediaCodes.Add("MEDIA_VOLUME_DOWN");
            MediaCodes.Add("MEDIA_VOLUME_MUTE");
            MediaCodes.Add("MEDIA_PLAY_PAUSE");
            MediaCodes.Add("MEDIA_STOP");
            MediaCodes.Add("MEDIA_NEXT");
            MediaCodes.Add("MEDIA_PREVIOUS");
            MediaCodes.Add("MEDIA_FAST_FORWARD");
            MediaCodes.Add("MEDIA_REWIND");
            MediaCodes.Add("CONSUMER_BROWSER_BACK");
            MediaCodes.Add("CONSUMER_BROWSER_FORWARD");
            MediaCodes.Add("CONSUMER_BROWSER_REFRESH");
            MediaCodes.Add("CONSUMER_BROWSER_HOME");
            MediaCodes.Add("CONSUMER_BROWSER_BOOKMARKS");
        }

        #region NeworDelete

        /// <summary>
        /// Opens the new-mode panel with an empty name box that has the focus; Return in that box
        /// opens ColorPicker1, and ConfirmNewModeButton_Click builds the mode.
        /// </summary>
        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            NewModeWindow.Visibility = Visibility.Visible;

            NewModeNameInputText.Text = string.Empty;
            NewModeNameInputText.Focus();

        }
        private void UcColorSelector_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void ConfirmNewModeButton_Click(object sender, RoutedEventArgs e)
        {
            // Uses currentColor as it stands: the last colour picked or hovered in ColorPicker1,
            // or the selected mode's colour if the picker was not used.
            Modes temp = new Modes(NewModeNameInputText.Text, new SolidColorBrush(currentColor));
            temp.modeColor = currentColor;
            // The new mode is added unselected, so its remove icon and edit view stay hidden until
            // ListView_SelectionChanged shows them.
            temp.RemoveVisible = Visibility.Hidden;
            temp.IsEdited = Visibility.Hidden;
            temp.IsNotEdited = Visibility.Visible;
            modes.Add(temp);
            NewModeWindow.Visibility = Visibility.Hidden;
        }

        private void CancelNewModeButton_Click(object sender, RoutedEventArgs e)
        {
            // Cancel also hides the picker in case it was left open; the mode list is unchanged.
            NewModeWindow.Visibility = Visibility.Hidden;
            ColorPicker1.Visibility = Visibility.Hidden;
        }

        private void ColorWheelIcon_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ColorPicker1.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// A click on the picker fixes the new-mode colour and closes the picker; before the click,
        /// the move handler further down keeps the preview in step.
        /// </summary>
        private void ColorPicker1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            currentColor = ColorPicker1.GetColor();
            ColorPicker1.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Removes the selected mode. If that empties the list, a mode named empty with a random
        /// colour is added and selected, so the list keeps at least one mode.
        /// </summary>
        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            modes.RemoveAt(ListView.SelectedIndex);

            if (modes.Count <= 0)
            {
                Random random = new Random();
                // Each channel is drawn from 0 to 255, giving for example (12, 200, 87); the same
                // colour goes into the brush, modeColor and the preview.
                Color s = Color.FromRgb((byte)random.Next(256), (byte)random.Next(256), (byte)random.Next(256));
                modes.Add(new Modes("empty", new SolidColorBrush(s)));
                ListView.SelectedIndex = 0;
                modes[0].IsEdited = Visibility.Hidden;
                modes[0].IsNotEdited = Visibility.Visible;
                // modeColor must be set as well as the brush, because the sketch generator and the
                // selection handler read modeColor.
                modes[0].modeColor = s;

                currentColor = s;
                previewColor.GradientStops[0] = new GradientStop(currentColor, 1);
                ColorPreview.Fill = previewColor;
            }
            // Refresh redraws the rows, since Modes does not tell the view about its property
            // changes.
            ListView.Items.Refresh();
            ListView.UpdateLayout();
        }

        /// <summary>
        /// Selects the row whose item gains keyboard focus, so focusing a control inside a row also
        /// selects that mode.
        /// </summary>
        private void SelectCurrentItem(object sender, KeyboardFocusChangedEventArgs e)
        {
            ((ListBoxItem)sender).IsSelected = true;
        }

        /// <summary>
        /// Keeps one row in the selected look. Every mode is reset to the plain view with a
        /// transparent dot outline, and then only the selected one shows its remove icon and puts
        /// its colour in the preview.
        /// </summary>
        private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            foreach (Modes temp in modes)
            {
                temp.RemoveVisible = Visibility.Hidden;
                temp.IsEdited = Visibility.Hidden;
                temp.IsNotEdited = Visibility.Visible;
                temp.dotStroke = new SolidColorBrush(Colors.Transparent);
            }

            // The catch absorbs a failed lookup when nothing is selected and the index is -1, for
            // example right after a delete or a profile load.
            try
            {
                modes[ListView.SelectedIndex].RemoveVisible = Visibility.Visible;

                currentColor = modes[ListView.SelectedIndex].modeColor;
                previewColor.GradientStops[0] = new GradientStop(currentColor, 1);
                ColorPreview.Fill = previewColor;
            }
            catch
            {
            }
            //---------------------
            indexOfFocus = ListView.SelectedIndex;
            // With no selection the first mode is selected instead, which raises this handler
            // again with index 0; indexOfFocus is set to 0 at once so that UpdatePreview below has
            // a valid mode.
            if (indexOfFocus < 0)
            {
                ListView.SelectedIndex = 0;
                indexOfFocus = 0;
            }
            UpdatePreview();
            //---------------------
            ListView.Items.Refresh();
        }

        /// <summary>
        /// Fills the seven preview labels of the focused mode by copying each slot into
        /// currentButton in turn and formatting it with CreateOtherPreview, which reads only
        /// currentButton. It leaves currentButton holding a copy of slot 7; the preview click
        /// handlers overwrite it before the dialog opens. A failure stops the remaining previews
        /// without a message.
        /// </summary>
        private void UpdatePreview()
        {
            try
            {
                //Button Previews------------------------------------------
                currentButton = modes[indexOfFocus].button1;
                Button1Prev.Content = CreateOtherPreview();

                currentButton = modes[indexOfFocus].button2;
                Button2Prev.Content = CreateOtherPreview();

                currentButton = modes[indexOfFocus].button3;
                Button3Prev.Content = CreateOtherPreview();

                currentButton = modes[indexOfFocus].button4;
                Button4Prev.Content = CreateOtherPreview();

                currentButton = modes[indexOfFocus].button5;
                Button5Prev.Content = CreateOtherPreview();

                currentButton = modes[indexOfFocus].button6;
                Button6Prev.Content = CreateOtherPreview();

                currentButton = modes[indexOfFocus].button7;
                Button7Prev.Content = CreateOtherPreview();
                //------------------------------------------------------------
            }
            catch
            {
            }
        }

        /// <summary>
        /// Records which mode was selected when a drag enters the list by setting its SelectMe
        /// flag; with no selection nothing is flagged and draggedItem falls back to 0.
        /// </summary>
        private void ListView_DragEnter(object sender, DragEventArgs e)
        {
            draggedItem = ListView.SelectedIndex;
            if (draggedItem == -1)
            {
                draggedItem = 0;
                return;
            }

            modes[draggedItem].SelectMe = true;
        }

        /// <summary>
        /// After the drop, hides the remove icon of the mode recorded at drag start and selects
        /// whichever mode still carries SelectMe. It clears the flag on every mode, so the next
        /// drag starts with none set.
        /// </summary>
        private void ListView_Drop(object sender, DragEventArgs e)
        {
            modes[draggedItem].RemoveVisible = Visibility.Hidden;

            foreach (Modes temp in modes)
            {
                if (temp.SelectMe)
                {
                    ListView.SelectedIndex = modes.IndexOf(temp);
                }
                temp.SelectMe = false;
            }
        }

        /// <summary>
        /// Switches the selected row to its edit template (IsEdited shown, IsNotEdited hidden) with
        /// a white dot outline, and sets editing so a click on the dot opens ColorPicker2. Editing
        /// ends on Return in the row's text box or on a click outside the list.
        /// </summary>
        private void EditButton_Click(object sender, RoutedEventArgs e)
        {
            modes[ListView.SelectedIndex].IsEdited = Visibility.Visible;
            modes[ListView.SelectedIndex].IsNotEdited = Visibility.Hidden;
            modes[ListView.SelectedIndex].dotStroke = new SolidColorBrush(Colors.White);
            editing = true;
            ListView.Items.Refresh();
        }


        /// <summary>
        /// Preview events reach the window before the clicked control, so any click outside the
        /// list ends editing of the selected row before that control reacts.
        /// </summary>
        private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!(ListView.IsMouseOver) && ListView.SelectedIndex >= 0)
            {
                modes[ListView.SelectedIndex].IsEdited = Visibility.Hidden;
                modes[ListView.SelectedIndex].IsNotEdited = Visibility.Visible;
                modes[ListView.SelectedIndex].dotStroke = new SolidColorBrush(Colors.Transparent);
                ListView.Items.Refresh();
                editing = false;
            }
            ListView.UpdateLayout();
        }

        #endregion

        #region SetButton
        /// <summary>
        /// Opens the dialog for slot 1: the slot is copied into currentButton and the dialog is
        /// filled from it, then the dialog is shown. The handlers for slots 2 to 7 below follow the
        /// same three steps.
        /// </summary>
        private void Button1Prev_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            currentButton = modes[indexOfFocus].button1;
            buttonIndex = 1;
            PopulateButtonWindow();
            SetButtonWindow.Visibility = Visibility.Visible;
        }
        private void CancelSetButton_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            SetButtonWindow.Visibility = Visibility.Hidden;
        }

        #endregion

        #region FlashingStuff

        /// <summary>
        /// Writes the sketch file Conf.ino under the app folder, replacing any file already there.
        /// loadConfig lays out currentConf in groups of four: the loop stores the group number at
        /// i*4 for 32 groups, and each mode then writes its red, green and blue at count*4+1 to +3,
        /// so mode 2 fills entries 9, 10 and 11. HIDaction gets one switch case per mode, each with
        /// a nested case for buttons 1 to 7.
        /// </summary>
        private void GenerateTextFile()
        {
            // The path is fixed relative to the app folder; the Receiver sketch folder must
            // already exist, since File.CreateText does not create folders.
            string path = AppDomain.CurrentDomain.BaseDirectory + @"arduino\portable\sketchbook\Receiver\Conf.ino";
            Console.WriteLine(path);
            using (System.IO.StreamWriter sw = System.IO.File.CreateText(path))
            {
                //clear config
                sw.WriteLine("void loadConfig() {");
                sw.WriteLine("  for ( int i = 0; i < 32;  ++i ) {");
                sw.WriteLine("    currentConf[i * 4] = i;");
                sw.WriteLine("  }");

                sw.WriteLine("  //-------------------------------------------");
                //the config
                int count = 0;
                // Modes are numbered by list position, so reordering the list changes which number
                // each mode gets in the sketch.
                foreach (Modes currentMode in modes)
                {
                    byte r = currentMode.modeColor.R;
                    byte g = currentMode.modeColor.G;
                    byte b = currentMode.modeColor.B;
                    sw.WriteLine("// Mode " + count);

                    sw.WriteLine("  currentConf[" + (count * 4 + 1) + "] = " + r + ";");
                    sw.WriteLine("  currentConf[" + (count * 4 + 2) + "] = " + g + ";");
                    sw.WriteLine("  currentConf[" + (count * 4 + 3) + "] = " + b + ";");
                    count++;
                }
                sw.WriteLine("  //-------------------------------------------");
                sw.WriteLine("}");
                sw.WriteLine("");

                //now the DHID->action code
                sw.WriteLine("void HIDaction(byte input) {");
                // The generated code splits one received byte: the top five bits give the mode (0
                // to 31) and the low three bits give the button (0 to 7). For example 19, binary
                // 00010011, is mode 2, button 3.
                sw.WriteLine("  byte mode = input >> 3;");
                sw.WriteLine("  byte button = input & 0b00000111;");
                sw.WriteLine("  switch (mode) {");

                // count restarts so that the case numbers line up with the mode numbers used in
                // loadConfig.
                count = 0;
                foreach (Modes currentMode in modes)
                {
                    sw.WriteLine("    //-------------------------------------------");
                    sw.WriteLine("    case " + count + ":");
                    sw.WriteLine("      switch (button) {");

                    FormatButton(currentMode.button1, 1, sw);
                    FormatButton(currentMode.button2, 2, sw);
                    FormatButton(currentMode.button3, 3, sw);
                    FormatButton(currentMode.button4, 4, sw);
                    FormatButton(currentMode.button5, 5, sw);
                    FormatButton(currentMode.button6, 6, sw);
                    FormatButton(currentMode.button7, 7, sw);

                    sw.WriteLine("      }");
                    sw.WriteLine("      break;");
                    count++;
                }
                sw.WriteLine("  }");
                sw.WriteLine("}");
            }
        }



        /// <summary>
        /// Writes one case of the inner switch for a button. Each non-empty hold key becomes an
        /// identifier: it is upper-cased, its spaces become underscores and KEY_ is put in front,
        /// so Left Ctrl gives KEY_LEFT_CTRL and F5 gives KEY_F5. The held keys are pressed first,
        /// then the text is typed, then the media code is sent.
        /// </summary>
        private void FormatButton(Modes.Button button, int index, System.IO.StreamWriter sw)
        {
            bool holdingKeys = false;
            sw.WriteLine("        case " + index + ":");
            if (button.hold1 != "" && button.hold1 != null)
            {
                string input = button.hold1;
                input = input.ToUpper();
                input = input.Replace(' ', '_');
                input = "KEY_" + input;
                sw.WriteLine("          Keyboard.press(" + input + ");");
                holdingKeys = true;
            }
            if (button.hold2 != "" && button.hold2 != null)
            {
                string input = button.hold2;
                input = input.ToUpper();
                input = input.Replace(' ', '_');
                input = "KEY_" + input;
                sw.WriteLine("          Keyboard.press(" + input + ");");
                holdingKeys = true;
            }
            if (button.hold3 != "" && button.hold3 != null)
            {
                string input = button.hold3;
                input = input.ToUpper();
                input = input.Replace(' ', '_');
                input = "KEY_" + input;
                sw.WriteLine("          Keyboard.press(" + input + ");");
                holdingKeys = true;
            }
            if (button.letter != "" && button.letter != null)
            {
                // Backslashes are doubled before quotes are escaped, so the backslash added in
                // front of each quote is not doubled again and the text stays a valid C string
                // literal.
                sw.WriteLine("          Keyboard.print(\"" + button.letter.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\");");
            }
            if (button.media != "" && button.media != null)
            {
                // mediaIndex picks the code; it comes from the media box's SelectedIndex, so it
                // lines up with media only when that text was chosen from the list.
                sw.WriteLine("          Consumer.write(" + MediaCodes[button.mediaIndex] + ");");
            }
            // Release comes after the text and media code, so the held keys stay down while those
            // are sent; with nothing held, no release line is written.
            if (holdingKeys)
            {
                sw.WriteLine("          Keyboard.releaseAll();");
            }
            sw.WriteLine("          break;");
        }
        #endregion

        /// <summary>
        /// Confirming the dialog stores its values in the slot that buttonIndex names.
        /// </summary>
        private void ConfirmSetButton_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            SetCurrentButton();
        }

        /// <summary>
        /// Copies the dialog's values into currentButton, formats the preview, then writes
        /// currentButton back into the slot of the focused mode that buttonIndex names. The
        /// write-back is what makes the edit stick, because currentButton is a struct copy. The
        /// dialog closes afterwards.
        /// </summary>
        private void SetCurrentButton()
        {
            #region ProgramCode

            //if any of the boxes have something then change the button to new values
            if (HoldOptionsComboBox1.Text != string.Empty || HoldOptionsComboBox2.Text != string.Empty || HoldOptionsComboBox3.Text != string.Empty)
            {
                try
                {
                    // If any hold box has text, all three are copied, so an empty box stores an
                    // empty string in its position.
                    currentButton.hold1 = HoldOptionsComboBox1.Text;
                    currentButton.hold2 = HoldOptionsComboBox2.Text;
                    currentButton.hold3 = HoldOptionsComboBox3.Text;
                }
                catch
                {

                }
            }
            else //otherwise leave button in default state and make preview empty
            {
                currentButton.hold1 = string.Empty;
                currentButton.hold2 = string.Empty;
                currentButton.hold3 = string.Empty;
            }

            if (LetterInput.Text != string.Empty)
            {
                currentButton.letter = LetterInput.Text;
            }
            else
            {
                currentButton.letter = string.Empty;
            }

            if (MediaOptionsComboBox.Text != string.Empty)
            {
                try
                {
                    currentButton.media = MediaOptionsComboBox.Text;
                    // The index, not the text, is what FormatButton uses: picking Volume Down
                    // stores 2, which maps to MEDIA_VOLUME_DOWN.
                    currentButton.mediaIndex = MediaOptionsComboBox.SelectedIndex;
                }
                catch
                {

                }
            }
            else
            {
                currentButton.media = string.Empty;
                // Index 0 is the empty entry of MediaCodes.
                currentButton.mediaIndex = 0;
            }

            // Built after the hold fields are updated, because CreatePreview tests them to decide
            // which hold boxes to include.
            string finalPreview = CreatePreview();

            // A buttonIndex outside 1 to 7 writes nothing back, though the dialog still closes.
            switch (buttonIndex)
            {
                case 1:
                    modes[indexOfFocus].button1 = currentButton;
                    Button1Prev.Content = finalPreview;
                    break;
                case 2:
                    modes[indexOfFocus].button2 = currentButton;
                    Button2Prev.Content = finalPreview;
                    break;
                case 3:
                    modes[indexOfFocus].button3 = currentButton;
                    Button3Prev.Content = finalPreview;
                    break;
                case 4:
                    modes[indexOfFocus].button4 = currentButton;
                    Button4Prev.Content = finalPreview;
                    break;
                case 5:
                    modes[indexOfFocus].button5 = currentButton;
                    Button5Prev.Content = finalPreview;
                    break;
                case 6:
                    modes[indexOfFocus].button6 = currentButton;
                    Button6Prev.Content = finalPreview;
                    break;
                case 7:
                    modes[indexOfFocus].button7 = currentButton;
                    Button7Prev.Content = finalPreview;
                    break;
            }
            SetButtonWindow.Visibility = Visibility.Hidden;
            #endregion
        }

        #region PreviewCreation
        /// <summary>
        /// Builds the label for the slot being edited. It reads the hold texts from the dialog
        /// boxes but decides which to include from currentButton, so it must run after
        /// SetCurrentButton has filled the hold fields. The letter and media tests read the dialog
        /// directly.
        /// </summary>
        private string CreatePreview()
        {
            string finalPreview = string.Empty;

            bool checkHold1, checkHold2, checkHold3, checkLetter, checkMedia;

            if (currentButton.hold1 != "")
            {
                checkHold1 = true;
            }
            else
            {
                checkHold1 = false;
            }
            if (currentButton.hold2 != "")
            {
                checkHold2 = true;
            }
            else
            {
                checkHold2 = false;
            }
            if (currentButton.hold3 != "")
            {
                checkHold3 = true;
            }
            else
            {
                checkHold3 = false;
            }
            if (LetterInput.Text != string.Empty)
            {
                checkLetter = true;
            }
            else
            {
                checkLetter = false;
            }
            if (MediaOptionsComboBox.Text != "")
            {
                checkMedia = true;
            }
            else
            {
                checkMedia = false;
            }

            // count limits the label to three counted lines: the letter and media lines are added
            // only while fewer than three entries are counted. Arrow keys are written as L_Arrow
            // or R_Arrow and are not counted.
            int count = 0;

            if (checkHold1)
            {
                if (HoldOptionsComboBox1.Text == "Left Arrow")
                {
                    finalPreview += "L_Arrow" + "\n";
                }
                else if (HoldOptionsComboBox1.Text == "Right Arrow")
                {
                    finalPreview += "R_Arrow" + "\n";
                }
                else
                {
                    finalPreview += HoldOptionsComboBox1.Text + "\n";
                    count++;
                }
            }
            if (checkHold2)
            {
                if (HoldOptionsComboBox2.Text == "Left Arrow")
                {
                    finalPreview += "L_Arrow" + "\n";
                }
                else if (HoldOptionsComboBox2.Text == "Right Arrow")
                {
                    finalPreview += "R_Arrow" + "\n";
                }
                else
                {
                    finalPreview += HoldOptionsComboBox2.Text + "\n";
                    count++;
                }
            }
            if (checkHold3)
            {
                if (HoldOptionsComboBox3.Text == "Left Arrow")
                {
                    finalPreview += "L_Arrow" + "\n";
                }
                else if (HoldOptionsComboBox3.Text == "Right Arrow")
                {
                    finalPreview += "R_Arrow" + "\n";
                }
                else
                {
                    finalPreview += HoldOptionsComboBox3.Text + "\n";
                    count++;
                }
            }
            if (checkLetter && count < 3)
            {
                // A single space replaces everything collected so far with Spacebar, which the
                // later space removal leaves intact.
                if (LetterInput.Text == " ")
                {
                    finalPreview = "Spacebar"; //if button has space button then that takes up the entire space
                }
                else
                {
                    finalPreview += LetterInput.Text + "\n";
                    count++;
                }
            }
            if (checkMedia && count < 3)
            {
                finalPreview += MediaOptionsComboBox.Text + "\n";
                count++;
            }

            // The order of the cleanup matters. For Left Ctrl, letter c and Volume Up, the text is
            // Left Ctrl, c and Volume Up on three lines. Removing Left, Right and then all spaces
            // gives Ctrl, c and VolumeUp; only then does Volume become Vol., so its added space
            // survives as Vol. Up. Trim drops the last newline. L_Arrow and R_Arrow contain
            // neither Left nor Right, so they survive the removal.
            finalPreview = finalPreview.Replace("Left", "");
            finalPreview = finalPreview.Replace("Right", "");
            finalPreview = finalPreview.Replace(" ", "");
            finalPreview = finalPreview.Replace("Volume", "Vol. ");
            finalPreview = finalPreview.Trim();
            return finalPreview;
        }

        /// <summary>
        /// Builds the label for a stored slot from currentButton alone, without reading the dialog;
        /// UpdatePreview sets currentButton to each slot before calling it. The inclusion rules,
        /// the three-line limit and the cleanup match CreatePreview.
        /// </summary>
        private string CreateOtherPreview()
        {
            string finalPreview = string.Empty;

            bool checkHold1, checkHold2, checkHold3, checkLetter, checkMedia;

            if (currentButton.hold1 != "")
            {
                checkHold1 = true;
            }
            else
            {
                checkHold1 = false;
            }
            if (currentButton.hold2 != "")
            {
                checkHold2 = true;
            }
            else
            {
                checkHold2 = false;
            }
            if (currentButton.hold3 != "")
            {
                checkHold3 = true;
            }
            else
            {
                checkHold3 = false;
            }
            // The letter and media tests compare against the empty string, so each field counts as
            // set unless it is exactly empty.
            if (currentButton.letter != string.Empty)
            {
                checkLetter = true;
            }
            else
            {
                checkLetter = false;
            }
            if (currentButton.media != "")
            {
                checkMedia = true;
            }
            else
            {
                checkMedia = false;
            }

            int count = 0;

            if (checkHold1)
            {
                if (currentButton.hold1 == "Left Arrow")
                {
                    finalPreview += "L_Arrow" + "\n";
                }
                else if (currentButton.hold1 == "Right Arrow")
                {
                    finalPreview += "R_Arrow" + "\n";
                }
                else
                {
                    finalPreview += currentButton.hold1 + "\n";
                    count++;
                }
            }
            if (checkHold2)
            {
                if (currentButton.hold2 == "Left Arrow")
                {
                    finalPreview += "L_Arrow" + "\n";
                }
                else if (currentButton.hold2 == "Right Arrow")
                {
                    finalPreview += "R_Arrow" + "\n";
                }
                else
                {
                    finalPreview += currentButton.hold2 + "\n";
                    count++;
                }
            }
            if (checkHold3)
            {
                if (currentButton.hold3 == "Left Arrow")
                {
                    finalPreview += "L_Arrow" + "\n";
                }
                else if (currentButton.hold3 == "Right Arrow")
                {
                    finalPreview += "R_Arrow" + "\n";
                }
                else
                {
                    finalPreview += currentButton.hold3 + "\n";
                    count++;
                }
            }
            if (checkLetter && count < 3)
            {
                if (currentButton.letter == " ")
                {
                    finalPreview = "Spacebar"; //if button has space button then that takes up the entire space
                }
                else
                {
                    finalPreview += currentButton.letter + "\n";
                    count++;
                }
            }
            if (checkMedia && count < 3)
            {
                finalPreview += currentButton.media + "\n";
                count++;
            }


            finalPreview = finalPreview.Replace("Left", "");
            finalPreview = finalPreview.Replace("Right", "");
            finalPreview = finalPreview.Replace(" ", "");
            finalPreview = finalPreview.Replace("Volume", "Vol. ");
            finalPreview = finalPreview.Trim();
            return finalPreview;
        }

        #endregion

        #region CheckBoxStuff
        /// <summary>
        /// The letter box and the hold boxes are enabled both when their check boxes are ticked and
        /// when they are cleared, so the boxes stay usable either way.
        /// </summary>
        private void LetterCheck_Checked(object sender, RoutedEventArgs e)
        {
            LetterInput.IsEnabled = true;
        }
        private void LetterCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            LetterInput.IsEnabled = true;
        }
        private void HoldCheck_Checked(object sender, RoutedEventArgs e)
        {
            HoldOptionsComboBox1.IsEnabled = true;
            HoldOptionsComboBox2.IsEnabled = true;
            HoldOptionsComboBox3.IsEnabled = true;
        }

        private void HoldCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            HoldOptionsComboBox1.IsEnabled = true;
            HoldOptionsComboBox2.IsEnabled = true;
            HoldOptionsComboBox3.IsEnabled = true;
        }

        #endregion
        private void Button2Prev_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            currentButton = modes[indexOfFocus].button2;
            buttonIndex = 2;
            PopulateButtonWindow();
            SetButtonWindow.Visibility = Visibility.Visible;
        }

        private void Button3Prev_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            currentButton = modes[indexOfFocus].button3;
            buttonIndex = 3;
            PopulateButtonWindow();
            SetButtonWindow.Visibility = Visibility.Visible;
        }

        private void Button4Prev_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            currentButton = modes[indexOfFocus].button4;
            buttonIndex = 4;
            PopulateButtonWindow();
            SetButtonWindow.Visibility = Visibility.Visible;
        }

        private void Button5Prev_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            currentButton = modes[indexOfFocus].button5;
            buttonIndex = 5;
            PopulateButtonWindow();
            SetButtonWindow.Visibility = Visibility.Visible;
        }

        private void Button6Prev_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            currentButton = modes[indexOfFocus].button6;
            buttonIndex = 6;
            PopulateButtonWindow();
            SetButtonWindow.Visibility = Visibility.Visible;
        }

        private void Button7Prev_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            currentButton = modes[indexOfFocus].button7;
            buttonIndex = 7;
            PopulateButtonWindow();
            SetButtonWindow.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Loads currentButton into the dialog before it is shown. Null strings, as in a slot not
        /// made with the Button constructor, become empty strings on the copy only; the stored slot
        /// keeps them until SetCurrentButton writes the copy back. Each check box is ticked when
        /// its fields are non-empty.
        /// </summary>
        private void PopulateButtonWindow()
        {
            //make it so everything is populated
            if (currentButton.hold1 == null)
            {
                currentButton.hold1 = string.Empty;
            }
            if (currentButton.hold2 == null)
            {
                currentButton.hold2 = string.Empty;
            }
            if (currentButton.hold3 == null)
            {
                currentButton.hold3 = string.Empty;
            }
            if (currentButton.letter == null)
            {
                currentButton.letter = string.Empty;
            }
            if (currentButton.media == null)
            {
                currentButton.media = string.Empty;
            }
            //----

            //check for hold1-3
            if (currentButton.hold1 == string.Empty && currentButton.hold2 == string.Empty && currentButton.hold3 == string.Empty)
            {
                HoldCheck.IsChecked = false;
            }
            else
            {
                HoldCheck.IsChecked = true;
            }

            HoldOptionsComboBox1.Text = currentButton.hold1;
            HoldOptionsComboBox2.Text = currentButton.hold2;
            HoldOptionsComboBox3.Text = currentButton.hold3;

            //check for letter
            if (currentButton.letter == string.Empty)
            {
                LetterCheck.IsChecked = false;
            }
            else
            {
                LetterCheck.IsChecked = true;
            }

            LetterInput.Text = currentButton.letter;
            //check for media
            if (currentButton.media == string.Empty)
            {
                MediaCheck.IsChecked = false;
            }
            else
            {
                MediaCheck.IsChecked = true;
            }

            MediaOptionsComboBox.Text = currentButton.media;
        }


        /// <summary>
        /// Writes the sketch, checks the chosen port, then starts the Arduino command-line build
        /// and upload in a console window. It returns without waiting, so the result shows only in
        /// that window. The sketch is rewritten even when the port check fails.
        /// </summary>
        private void UploadButton_Click(object sender, RoutedEventArgs e)
        {
            GenerateTextFile();

            if (PortsComboBox.Text == string.Empty || PortsComboBox.Text == null)
            {
                MessageBox.Show("Select port first", "Warning");
                return;
            }
            // Only letters and digits pass, as in COM3, because the name is pasted unquoted into a
            // cmd command line.
            if (!System.Text.RegularExpressions.Regex.IsMatch(PortsComboBox.Text, @"^[A-Za-z0-9]+$"))
            {
                MessageBox.Show("Invalid port name", "Warning");
                return;
            }

            // The Arduino tools are expected in an arduino folder beside the app.
            string arduinoPath = AppDomain.CurrentDomain.BaseDirectory;
            arduinoPath += @"arduino";
            Console.WriteLine(arduinoPath);

            // The command is arduino_debug --upload with the sketch path, then --port, a fixed
            // board of arduino:avr:micro and --verbose; both paths are quoted because the app
            // folder may contain spaces.
            string call = "\"" + arduinoPath + @"\arduino_debug"" --upload """ + arduinoPath + @"\portable\sketchbook\Receiver\Conf.ino"" --port " + PortsComboBox.Text + @" --board arduino:avr:micro --verbose";

            Console.WriteLine(call);

            // Shows the command in the window so it can be checked or run by hand.
            debugWindow.Content = call;

            System.Diagnostics.Process compile = new System.Diagnostics.Process();
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
            startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
            startInfo.FileName = "cmd.exe";
            // The outer quotes are the pair that cmd /C strips, so the quoted paths survive.
            startInfo.Arguments = "/C \"" + call + "\"";
            compile.StartInfo = startInfo;
            compile.Start();
        }

        private void ListView_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        #region Event Handling
        /// <summary>
        /// Clicking a mode's colour dot opens ColorPicker2 only while that row is being edited.
        /// </summary>
        private void Ellipse_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (editing)
            {
                ColorPicker2.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Commits the picked colour to the focused mode in all three places it is kept: modeColor
        /// for the sketch and the selection handler, Color for the row brush and DotColor for the
        /// dot. It then shows the colour in the preview.
        /// </summary>
        private void ColorPicker2_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            modes[indexOfFocus].modeColor = ColorPicker2.GetColor();
            modes[indexOfFocus].Color = new SolidColorBrush(ColorPicker2.GetColor());
            modes[indexOfFocus].DotColor = new SolidColorBrush(ColorPicker2.GetColor());
            ColorPicker2.Visibility = Visibility.Hidden;

            currentColor = modes[indexOfFocus].modeColor;
            previewColor.GradientStops[0] = new GradientStop(currentColor, 1);
            ColorPreview.Fill = previewColor;

            ListView.Items.Refresh();
            ListView.UpdateLayout();
        }
        /// <summary>
        /// Moving over either picker updates currentColor and the preview live, before any click.
        /// </summary>
        private void ColorPicker2_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            currentColor = ColorPicker2.GetColor();
            previewColor.GradientStops[0] = new GradientStop(currentColor, 1);
            ColorPreview.Fill = previewColor;
        }
        private void ColorPicker1_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            currentColor = ColorPicker1.GetColor();
            previewColor.GradientStops[0] = new GradientStop(currentColor, 1);
            ColorPreview.Fill = previewColor;
        }

        /// <summary>
        /// Return in the name box moves on to choosing a colour; only the confirm button creates
        /// the mode.
        /// </summary>
        private void NewModeNameInputText_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ColorPicker1.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Return in a row's name box ends editing the same way a click outside the list does.
        /// </summary>
        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                modes[ListView.SelectedIndex].IsEdited = Visibility.Hidden;
                modes[ListView.SelectedIndex].IsNotEdited = Visibility.Visible;
                modes[ListView.SelectedIndex].dotStroke = new SolidColorBrush(Colors.Transparent);
                ListView.Items.Refresh();
                editing = false;
            }
        }

        /// <summary>
        /// Reads the serial port names again on each tick and rebinds them, so a board plugged in
        /// or removed shows up within about five seconds.
        /// </summary>
        private void OnTick()
        {
            //---------Auto detect ports---------
            string[] ports = SerialPort.GetPortNames();
            PortsComboBox.ItemsSource = ports;
            PortsComboBox.UpdateLayout();
        }
        private void ColorWheelIcon_Click(object sender, RoutedEventArgs e)
        {
            ColorPicker1.Visibility = Visibility.Visible;
        }
        #endregion

        /// <summary>
        /// A token cancelled during either delay ends the task with a cancellation exception
        /// instead of a normal return. A zero or negative interval skips the wait, so onTick then
        /// runs back to back.
        /// </summary>
        private static async Task RunPeriodicAsync(Action onTick,
                                         TimeSpan dueTime,
                                         TimeSpan interval,
                                         CancellationToken token)
        {
            // Initial wait time before we begin the periodic loop.
            if (dueTime > TimeSpan.Zero)
                await Task.Delay(dueTime, token);

            // Repeat this loop until cancelled.
            while (!token.IsCancellationRequested)
            {
                // Call our onTick function.
                onTick?.Invoke();

                // Wait to repeat again.
                if (interval > TimeSpan.Zero)
                    await Task.Delay(interval, token);
            }
        }

        /// <summary>
        /// Serializes the whole mode list to JSON with Json.NET, then asks for a .txt file, opening
        /// in the Profiles folder under the app folder. Cancelling the dialog writes nothing; a
        /// chosen file that already exists is overwritten.
        /// </summary>
        private void SaveButton_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            string s = Newtonsoft.Json.JsonConvert.SerializeObject(modes);

            //for files --------------------
            string file_Path = "";

            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog.Filter = "Text file (*.txt)|*.txt";

            string profilesDir = AppDomain.CurrentDomain.BaseDirectory + @"Profiles";
            Console.WriteLine(profilesDir);
            saveFileDialog.InitialDirectory = profilesDir;

            if (saveFileDialog.ShowDialog() == true)
            {
                file_Path = saveFileDialog.FileName;
                Console.WriteLine(file_Path);
            }
            else
            {
                return;
            }

            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(file_Path))
            {
                sw.Write(s);
            }

        }

        /// <summary>
        /// Reads a JSON profile chosen from the Profiles folder and replaces modes with it. A read
        /// error is only logged and leaves the list as it was; a parse error shows a message box.
        /// </summary>
        private void LoadButton_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            string file_Path = "";

            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.Filter = "Text files (*.txt)|*.txt";
            string profilesDir = AppDomain.CurrentDomain.BaseDirectory + @"Profiles";
            Console.WriteLine(profilesDir);
            openFileDialog.InitialDirectory = profilesDir;

            if (openFileDialog.ShowDialog() == true)
            {
                file_Path = openFileDialog.FileName;
            }
            else
            {
                return;
            }
            try
            {
                using (System.IO.StreamReader sr = new System.IO.StreamReader(file_Path))
                {
                    string s = sr.ReadToEnd();

                    try
                    {
                        // On a parse failure modes keeps the previous list, and the list is
                        // rebound anyway.
                        modes = Newtonsoft.Json.JsonConvert.DeserializeObject<ModesList>(s);
                    }
                    catch
                    {
                        Console.WriteLine("invalid file");
                        MessageBox.Show("Invalid File", "Load Error");
                    }

                    //refresh preview
                    ListView.Items.Refresh();
                    // ItemsSource must be set again because modes may now refer to a new list
                    // object.
                    ListView.UpdateLayout();
                    //load the modes
                    ListView.ItemsSource = modes;
                    Console.WriteLine(s);
                }
            }
            // catch exceptions that occured while reading the file
            catch (System.IO.IOException a)
            {
                // info message
                Console.WriteLine("The file could not be read:");
                Console.WriteLine(a.Message);
            }

        }

        /// <summary>
        /// Saves the current list as JSON to currentProfile.txt in the app folder on every close,
        /// overwriting the last autosave; Window_Loaded reads it back.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string s = Newtonsoft.Json.JsonConvert.SerializeObject(modes);
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "currentProfile.txt"))
            {
                sw.Write(s);
            }
        }

        /// <summary>
        /// Restores the list autosaved by Window_Closing. A missing or unreadable file, or bad
        /// JSON, is ignored without a message, which leaves the default red mode from the
        /// constructor.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            string s = AppDomain.CurrentDomain.BaseDirectory + "currentProfile.txt";
            try
            {
                using (System.IO.StreamReader sr = new System.IO.StreamReader(s))
                {
                    string str = sr.ReadToEnd();

                    try
                    {
                        modes = Newtonsoft.Json.JsonConvert.DeserializeObject<ModesList>(str);
                    }
                    catch
                    {
                    }
                    //refresh preview
                    ListView.Items.Refresh();
                    ListView.UpdateLayout();
                    //load the modes
                    ListView.ItemsSource = modes;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Return in the letter box confirms the dialog, just as the confirm button does.
        /// </summary>
        private void LetterInput_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                SetCurrentButton();
            }
        }
    }
}
