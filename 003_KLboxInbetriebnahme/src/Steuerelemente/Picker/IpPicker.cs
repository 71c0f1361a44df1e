/*
 * A WPF control for entering a four-part, IPv4-style address. Each part has its own templated
 * TextBox and is mirrored in the int properties SelectedIp1 to SelectedIp4. Typed digits are
 * caught in PreviewTextInput, merged with the box's current text, parsed, clamped to 0..255 and
 * written to the matching part property. The arrow keys move between boxes, and Up/Down or the two
 * template buttons step the part whose box last got focus. Every part change rebuilds SelectedIp,
 * and every SelectedIp change, from a part or from outside, is copied back into the four parts
 * under the isUpdatingIp guard and then raised as the bubbling SelectedIpChanged event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;

namespace KLboxInbetriebnahme.Steuerelemente.Picker
{
    /// <summary>
    /// The template must supply all six named parts with these types, because OnApplyTemplate
    /// subscribes to each part as soon as it fetches it.
    /// </summary>
    [TemplatePart(Name = "PART_Ip1", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_Ip2", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_Ip3", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_Ip4", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_IncreaseIp", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_DecrementIp", Type = typeof(ButtonBase))]
    public class IpPicker : Control
    {
        // +-------------------------------------+
        // |          Private fields             |
        // +-------------------------------------+
        private int IpMaxValue = 255;
        /// <summary>
        /// Typing, stepping and the coercion of SelectedIp all use these two bounds, so every part
        /// ends up within 0..255 as set here.
        /// </summary>
        private int IpMinValue = 0;
        private TextBox IpAdr1;
        private TextBox IpAdr2;
        private TextBox IpAdr3;
        private TextBox IpAdr4;
        /// <summary>
        /// This is the box that last got focus or mouse capture. The Up/Down keys and both step
        /// buttons act on its part, and nothing is stepped while it is still null.
        /// </summary>
        private TextBox _currentlySelectedTextBox;
        /// <summary>
        /// This flag is set while SelectedIpPropertyChanged copies a new address into the four
        /// parts. It stops the part callbacks from rebuilding SelectedIp out of a half-copied set
        /// of parts.
        /// </summary>
        private bool isUpdatingIp = false;

        // +-------------------------------------+
        // |       Public Properties             |
        // +-------------------------------------+
        private TextBox currentlySelectedTextBox
        {
            get { return _currentlySelectedTextBox; }
            set
            {
                // This keeps exactly one of IsIp1Selected..IsIp4Selected true, chosen by the box's
                // template part name. The value must not be null, because its Name is read. A box
                // with any other name leaves all four flags false.
                _currentlySelectedTextBox = value;
                IsIp1Selected = false;
                IsIp2Selected = false;
                IsIp3Selected = false;
                IsIp4Selected = false;
                switch (_currentlySelectedTextBox.Name)
                {
                    case "PART_Ip1":
                        IsIp1Selected = true;
                        break;
                    case "PART_Ip2":
                        IsIp2Selected = true;
                        break;
                    case "PART_Ip3":
                        IsIp3Selected = true;
                        break;
                    case "PART_Ip4":
                        IsIp4Selected = true;
                        break;
                }
            }
        }
        /// <summary>
        /// This is true while the first part's box is the current one. As a dependency property it
        /// can be bound or triggered on in the template, for example to mark that part.
        /// </summary>
        public bool IsIp1Selected
        {
            get { return (bool)GetValue(IsIp1SelectedProperty); }
            set { SetValue(IsIp1SelectedProperty, value); }
        }
        public bool IsIp2Selected
        {
            get { return (bool)GetValue(IsIp2SelectedProperty); }
            set { SetValue(IsIp2SelectedProperty, value); }
        }
        public bool IsIp3Selected
        {
            get { return (bool)GetValue(IsIp3SelectedProperty); }
            set { SetValue(IsIp3SelectedProperty, value); }
        }
        public bool IsIp4Selected
        {
            get { return (bool)GetValue(IsIp4SelectedProperty); }
            set { SetValue(IsIp4SelectedProperty, value); }
        }
        /// <summary>
        /// This is the whole address. It is kept equal to the four part properties through
        /// SelectedIpPropertyChanged and SetNewIp, and ForceValidSelectedIp clamps each part before
        /// the address is stored.
        /// </summary>
        public KwlIpAdr SelectedIp
        {
            get { return (KwlIpAdr)GetValue(SelectedIpProperty); }
            set { SetValue(SelectedIpProperty, value); }
        }
        /// <summary>
        /// This is the first part as an int. Setting it, whether by typing, stepping or a binding,
        /// rebuilds SelectedIp unless isUpdatingIp is set.
        /// </summary>
        public int SelectedIp1
        {
            get { return (int)GetValue(SelectedIp1Property); }
            set { SetValue(SelectedIp1Property, value); }
        }
        public int SelectedIp2
        {
            get { return (int)GetValue(SelectedIp2Property); }
            set { SetValue(SelectedIp2Property, value); }
        }
        public int SelectedIp3
        {
            get { return (int)GetValue(SelectedIp3Property); }
            set { SetValue(SelectedIp3Property, value); }
        }
        public int SelectedIp4
        {
            get { return (int)GetValue(SelectedIp4Property); }
            set { SetValue(SelectedIp4Property, value); }
        }
        /// <summary>
        /// This is the CLR wrapper for the routed event, so handlers can be attached in code or
        /// XAML. Because the event bubbles, an ancestor element can also handle it.
        /// </summary>
        public event IpSelectedChangedEventHandler SelectedIpChanged
        {
            add { AddHandler(SelectedIpChangedEvent, value); }
            remove { RemoveHandler(SelectedIpChangedEvent, value); }
        }

        // +-------------------------------------+
        // |          Dependancy Properties      |
        // +-------------------------------------+
        public static readonly DependencyProperty IsIp1SelectedProperty =
            DependencyProperty.Register("IsIp1Selected", typeof(bool), typeof(IpPicker));

        public static readonly DependencyProperty IsIp2SelectedProperty =
            DependencyProperty.Register("IsIp2Selected", typeof(bool), typeof(IpPicker));

        public static readonly DependencyProperty IsIp3SelectedProperty =
            DependencyProperty.Register("IsIp3Selected", typeof(bool), typeof(IpPicker));

        public static readonly DependencyProperty IsIp4SelectedProperty =
            DependencyProperty.Register("IsIp4Selected", typeof(bool), typeof(IpPicker));

        /// <summary>
        /// The default is 0.0.0.0. Each value set here passes through ForceValidSelectedIp before
        /// SelectedIpPropertyChanged sees it.
        /// </summary>
        public static readonly DependencyProperty SelectedIpProperty =
            DependencyProperty.Register("SelectedIp", typeof(KwlIpAdr), typeof(IpPicker),
                new UIPropertyMetadata(new KwlIpAdr(0, 0, 0, 0), SelectedIpPropertyChanged, ForceValidSelectedIp));

        /// <summary>
        /// Each part property reports its change through SetNewIp, which merges all four parts into
        /// a new SelectedIp.
        /// </summary>
        public static readonly DependencyProperty SelectedIp1Property =
            DependencyProperty.Register("SelectedIp1", typeof(int), typeof(IpPicker),
               new UIPropertyMetadata(0, (sender, e) =>
               {
                   IpPicker ipPicker = (IpPicker)sender;
                   SetNewIp(ipPicker);
               }));

        public static readonly DependencyProperty SelectedIp2Property =
            DependencyProperty.Register("SelectedIp2", typeof(int), typeof(IpPicker),
               new UIPropertyMetadata(0, (sender, e) =>
               {
                   IpPicker ipPicker = (IpPicker)sender;
                   SetNewIp(ipPicker);
               }));

        public static readonly DependencyProperty SelectedIp3Property =
            DependencyProperty.Register("SelectedIp3", typeof(int), typeof(IpPicker),
               new UIPropertyMetadata(0, (sender, e) =>
               {
                   IpPicker ipPicker = (IpPicker)sender;
                   SetNewIp(ipPicker);
               }));

        public static readonly DependencyProperty SelectedIp4Property =
            DependencyProperty.Register("SelectedIp4", typeof(int), typeof(IpPicker),
               new UIPropertyMetadata(0, (sender, e) =>
               {
                   IpPicker ipPicker = (IpPicker)sender;
                   SetNewIp(ipPicker);
               }));

        /// <summary>
        /// OnIpSelectedChanged raises this bubbling event with IpSelectedChangedRoutedEventArgs
        /// holding the old and the new address.
        /// </summary>
        public static readonly RoutedEvent SelectedIpChangedEvent =
            EventManager.RegisterRoutedEvent("SelectedIpChanged",
                RoutingStrategy.Bubble, typeof(IpSelectedChangedEventHandler), typeof(IpPicker));

        // +-------------------------------------+
        // |           Methods                   |
        // +-------------------------------------+
        public IpPicker()
        {
            SelectedIp = new KwlIpAdr(192, 168, 1, 100);
        }

        static IpPicker()
        {
            // This makes WPF look up the default style, and with it the template holding the PART_
            // names, by the IpPicker type instead of the Control base type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(IpPicker),
                new FrameworkPropertyMetadata(typeof(IpPicker)));
        }

        public override void OnApplyTemplate()
        {
            // Each part box gets the same four subscriptions. Typed text goes to its own
            // IpNTextChanged and key releases to IpNKeyUp, while both focus and mouse capture mark
            // the box current through TextGotFocus.
            IpAdr1 = GetTemplateChild("PART_Ip1") as TextBox;
            // PreviewTextInput runs before the TextBox inserts the text, which lets the handler
            // take over the box's own editing.
            IpAdr1.PreviewTextInput += new TextCompositionEventHandler(Ip1TextChanged);
            IpAdr1.KeyUp += new KeyEventHandler(Ip1KeyUp);
            IpAdr1.GotFocus += new RoutedEventHandler(TextGotFocus);
            // GotMouseCapture can share TextGotFocus because MouseEventArgs derives from
            // RoutedEventArgs. A click into the box therefore selects all of its text again, even
            // when the box already had focus.
            IpAdr1.GotMouseCapture += new MouseEventHandler(TextGotFocus);

            IpAdr2 = GetTemplateChild("PART_Ip2") as TextBox;
            IpAdr2.PreviewTextInput += new TextCompositionEventHandler(Ip2TextChanged);
            IpAdr2.KeyUp += new KeyEventHandler(Ip2KeyUp);
            IpAdr2.GotFocus += new RoutedEventHandler(TextGotFocus);
            IpAdr2.GotMouseCapture += new MouseEventHandler(TextGotFocus);

            IpAdr3 = GetTemplateChild("PART_Ip3") as TextBox;
            IpAdr3.PreviewTextInput += new TextCompositionEventHandler(Ip3TextChanged);
            IpAdr3.KeyUp += new KeyEventHandler(Ip3KeyUp);
            IpAdr3.GotFocus += new RoutedEventHandler(TextGotFocus);
            IpAdr3.GotMouseCapture += new MouseEventHandler(TextGotFocus);

            IpAdr4 = GetTemplateChild("PART_Ip4") as TextBox;
            IpAdr4.PreviewTextInput += new TextCompositionEventHandler(Ip4TextChanged);
            IpAdr4.KeyUp += new KeyEventHandler(Ip4KeyUp);
            IpAdr4.GotFocus += new RoutedEventHandler(TextGotFocus);
            IpAdr4.GotMouseCapture += new MouseEventHandler(TextGotFocus);

            // Both buttons step the part of the current box, just as the Up and Down keys do.
            ButtonBase btnIncrease = GetTemplateChild("PART_IncreaseIp") as ButtonBase;
            btnIncrease.Click += new RoutedEventHandler(IncreaseIp);
            ButtonBase btnDecrease = GetTemplateChild("PART_DecrementIp") as ButtonBase;
            btnDecrease.Click += new RoutedEventHandler(DecrementIp);
        }

        // +-------------GotFocus----------------+
        private void TextGotFocus(object sender, RoutedEventArgs e)
        {
            // Marking the box current sets its flag. Selecting all of its text lets the next digit
            // replace the whole part, because TrimSelectedText removes the selection first.
            TextBox textBox = (TextBox)sender;
            currentlySelectedTextBox = textBox;
            textBox.SelectAll();
        }

        // +-------------TextChanged--------------+
        private void Ip1TextChanged(object sender, TextCompositionEventArgs e)
        {
            // The order matters. The selection is removed first so AdjustText sees only the text
            // that stays; the merged text is then parsed and clamped into SelectedIp1, and focus
            // may move on to the second part. For example, focusing a box that shows 192 selects
            // all of it, so typing 7 trims the text to empty and sets the part to 7.
            // A character that is no digit, such as the dot between two parts, is dropped and the
            // part keeps its value.
            if (!Int32.TryParse(e.Text, out _))
            {
                e.Handled = true;
                return;
            }
            TrimSelectedText(IpAdr1);
            string adjustedText = AdjustText(IpAdr1, e.Text);
            ValidateAndSetIp1(adjustedText);
            AdjustCarretIndexOrMoveToNeighbour(IpAdr1, IpAdr2);
            // Handled stops the TextBox from inserting the character itself. Apart from the
            // trimming above, the keystroke's only effect is the part value set here.
            e.Handled = true;
        }

        private void Ip2TextChanged(object sender, TextCompositionEventArgs e)
        {
            // These are the same steps as for the first part; the third part is the focus target.
            if (!Int32.TryParse(e.Text, out _))
            {
                e.Handled = true;
                return;
            }
            TrimSelectedText(IpAdr2);
            string adjustedText = AdjustText(IpAdr2, e.Text);
            ValidateAndSetIp2(adjustedText);
            AdjustCarretIndexOrMoveToNeighbour(IpAdr2, IpAdr3);
            e.Handled = true;
        }

        private void Ip3TextChanged(object sender, TextCompositionEventArgs e)
        {
            // These are the same steps as for the first part; the fourth part is the focus target.
            if (!Int32.TryParse(e.Text, out _))
            {
                e.Handled = true;
                return;
            }
            TrimSelectedText(IpAdr3);
            string adjustedText = AdjustText(IpAdr3, e.Text);
            ValidateAndSetIp3(adjustedText);
            AdjustCarretIndexOrMoveToNeighbour(IpAdr3, IpAdr4);
            e.Handled = true;
        }

        private void Ip4TextChanged(object sender, TextCompositionEventArgs e)
        {
            if (!Int32.TryParse(e.Text, out _))
            {
                e.Handled = true;
                return;
            }
            TrimSelectedText(IpAdr4);
            string adjustedText = AdjustText(IpAdr4, e.Text);
            ValidateAndSetIp4(adjustedText);
            // The fourth part has no right neighbour, so focus stays here after typing.
            AdjustCarretIndexOrMoveToNeighbour(IpAdr4, null);
            e.Handled = true;
        }

        // +-------------KeyUp---------------+
        private bool IncrementDecrementIp(Key selectedKey)
        {
            // This returns true only for Up and Down, after stepping the current part. The key
            // handlers treat false as the cue to reread the typed text.
            if (selectedKey == Key.Up)
                IncrementDecrementIp(true);
            else if (selectedKey == Key.Down)
                IncrementDecrementIp(false);
            else
                return false;
            return true;
        }

        private void Ip1KeyUp(object sender, KeyEventArgs e)
        {
            // Arrow navigation is checked first. Any key other than Up or Down, such as Backspace
            // or Delete, then reparses the box text, so an emptied box sets the part to 0.
            TryFocusNeighbourControl(IpAdr1, null, IpAdr2, e.Key);
            if (!IncrementDecrementIp(e.Key))
                ValidateAndSetIp1(IpAdr1.Text);
        }

        private void Ip2KeyUp(object sender, KeyEventArgs e)
        {
            // Left leads to the first part and Right to the third.
            TryFocusNeighbourControl(IpAdr2, IpAdr1, IpAdr3, e.Key);
            if (!IncrementDecrementIp(e.Key))
                ValidateAndSetIp2(IpAdr2.Text);
        }

        private void Ip3KeyUp(object sender, KeyEventArgs e)
        {
            TryFocusNeighbourControl(IpAdr3, IpAdr2, IpAdr4, e.Key);
            if (!IncrementDecrementIp(e.Key))
                ValidateAndSetIp3(IpAdr3.Text);
        }

        private void Ip4KeyUp(object sender, KeyEventArgs e)
        {
            // The last part has only a left neighbour.
            TryFocusNeighbourControl(IpAdr4, IpAdr3, null, e.Key);
            if (!IncrementDecrementIp(e.Key))
                ValidateAndSetIp4(IpAdr4.Text);
        }

        private void DecrementIp(object sender, RoutedEventArgs e)
        {
            IncrementDecrementIp(false);
        }

        private void IncreaseIp(object sender, RoutedEventArgs e)
        {
            IncrementDecrementIp(true);
        }

        /// <summary>
        /// This steps the part of the current box by one and stops at the bounds instead of
        /// wrapping, so 255 stays 255 on increase and 0 stays 0 on decrease. The change goes
        /// through the part property, so SelectedIp and SelectedIpChanged follow from it.
        /// </summary>
        private void IncrementDecrementIp(bool increment)
        {
            if (IpAdr1 == currentlySelectedTextBox)
            {
                if (increment)
                {
                    if (SelectedIp1 < IpMaxValue)
                        SelectedIp1++;
                }
                else
                {
                    if (SelectedIp1 > IpMinValue)
                        SelectedIp1--;
                }
            }
            else if (IpAdr2 == currentlySelectedTextBox)
            {
                if (increment)
                {
                    if (SelectedIp2 < IpMaxValue)
                        SelectedIp2++;
                }
                else
                {
                    if (SelectedIp2 > IpMinValue)
                        SelectedIp2--;
                }
            }
            else if (IpAdr3 == currentlySelectedTextBox)
            {
                if (increment)
                {
                    if (SelectedIp3 < IpMaxValue)
                        SelectedIp3++;
                }
                else
                {
                    if (SelectedIp3 > IpMinValue)
                        SelectedIp3--;
                }
            }
            else if (IpAdr4 == currentlySelectedTextBox)
            {
                if (increment)
                {
                    if (SelectedIp4 < IpMaxValue)
                        SelectedIp4++;
                }
                else
                {
                    if (SelectedIp4 > IpMinValue)
                        SelectedIp4--;
                }
            }
        }

        /// <summary>
        /// This parses the text, clamps it to 0..255 and stores it as the first part, so 300
        /// becomes 255 and 12 stays 12. Empty or unparsable text gives 0, because TryParse sets the
        /// out value to 0 when it fails.
        /// </summary>
        private int ValidateAndSetIp1(string text)
        {

            int newValue = 0;
            Int32.TryParse(text, out newValue);
            if (newValue > IpMaxValue)
                newValue = IpMaxValue;
            if (newValue < IpMinValue)
                newValue = IpMinValue;
            SelectedIp1 = newValue;
            return newValue;
        }

        /// <summary>
        /// This parses and clamps the same way as ValidateAndSetIp1, for the second part.
        /// </summary>
        private int ValidateAndSetIp2(string text)
        {

            int newValue = 0;
            Int32.TryParse(text, out newValue);
            if (newValue > IpMaxValue)
                newValue = IpMaxValue;
            if (newValue < IpMinValue)
                newValue = IpMinValue;
            SelectedIp2 = newValue;
            return newValue;
        }

        /// <summary>
        /// This parses and clamps the same way as ValidateAndSetIp1, for the third part.
        /// </summary>
        private int ValidateAndSetIp3(string text)
        {

            int newValue = 0;
            Int32.TryParse(text, out newValue);
            if (newValue > IpMaxValue)
                newValue = IpMaxValue;
            if (newValue < IpMinValue)
                newValue = IpMinValue;
            SelectedIp3 = newValue;
            return newValue;
        }

        /// <summary>
        /// This parses and clamps the same way as ValidateAndSetIp1, for the fourth part.
        /// </summary>
        private int ValidateAndSetIp4(string text)
        {

            int newValue = 0;
            Int32.TryParse(text, out newValue);
            if (newValue > IpMaxValue)
                newValue = IpMaxValue;
            if (newValue < IpMinValue)
                newValue = IpMinValue;
            SelectedIp4 = newValue;
            return newValue;
        }

        /// <summary>
        /// Focus moves only when the caret already sits at the edge in the key's direction. Left at
        /// index 0 goes to leftControl, and Right at the end of the text goes to rightControl; a
        /// null neighbour means no move.
        /// </summary>
        private static void TryFocusNeighbourControl(TextBox currentControl, TextBox leftControl,
                TextBox rightControl, Key keyPressed)
        {
            if (keyPressed == Key.Left && leftControl != null && currentControl.CaretIndex == 0)
            {
                leftControl.Focus();
            }
            else if (keyPressed == Key.Right && rightControl != null && currentControl.CaretIndex == currentControl.Text.Length)
            {
                rightControl.Focus();
            }
        }

        /// <summary>
        /// This builds the text the box would hold with newText added: before the current text when
        /// the caret is at 0, after it otherwise. With 12 and the caret at 1, typing 3 gives 123,
        /// since any caret past 0 appends. A three-digit text keeps only one old digit: with 192
        /// and the caret at 0, typing 5 gives 59, and with the caret anywhere else it gives 15.
        /// </summary>
        private static string AdjustText(TextBox textBox, string newText)
        {
            if (textBox.Text.Length == 3)
            {
                if (textBox.CaretIndex == 0)
                    return newText + textBox.Text[1];
                else return textBox.Text[0] + newText;
            }
            else
            {
                return textBox.CaretIndex == 0 ? newText + textBox.Text : textBox.Text + newText;
            }
        }

        /// <summary>
        /// After a keystroke, a caret at index 1 sends focus to the next part if there is one, and
        /// a caret at 0 moves one step right. Any other position is left alone.
        /// </summary>
        private static void AdjustCarretIndexOrMoveToNeighbour(TextBox current, TextBox neighbour)
        {
            if (current.CaretIndex == 1 && neighbour != null)
                neighbour.Focus();
            else if (current.CaretIndex == 0)
                current.CaretIndex++;
        }

        /// <summary>
        /// This deletes the current selection from the box text so that typing replaces the
        /// selected digits. With no selection the text is untouched.
        /// </summary>
        private static void TrimSelectedText(TextBox textBox)
        {
            if (textBox.SelectionLength > 0)
                textBox.Text = textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength);
        }

        // +-------------Dependancy Property Callbacks-------------+
        private static object ForceValidSelectedIp(DependencyObject sender, object value)
        {
            // This clamps each of the four parts of the incoming address into
            // IpMinValue..IpMaxValue before it becomes SelectedIp, so 300.168.-1.5 comes back as
            // 255.168.0.5. The changes are made on the object passed in, which is then returned.
            IpPicker ipPicker = (IpPicker)sender;
            KwlIpAdr newIp = (KwlIpAdr)value;
            if (newIp.IpAdr1 < ipPicker.IpMinValue)
                newIp.IpAdr1 = ipPicker.IpMinValue;
            if (newIp.IpAdr2 < ipPicker.IpMinValue)
                newIp.IpAdr2 = ipPicker.IpMinValue;
            if (newIp.IpAdr3 < ipPicker.IpMinValue)
                newIp.IpAdr3 = ipPicker.IpMinValue;
            if (newIp.IpAdr4 < ipPicker.IpMinValue)
                newIp.IpAdr4 = ipPicker.IpMinValue;

            if (newIp.IpAdr1 > ipPicker.IpMaxValue)
                newIp.IpAdr1 = ipPicker.IpMaxValue;
            if (newIp.IpAdr2 > ipPicker.IpMaxValue)
                newIp.IpAdr2 = ipPicker.IpMaxValue;
            if (newIp.IpAdr3 > ipPicker.IpMaxValue)
                newIp.IpAdr3 = ipPicker.IpMaxValue;
            if (newIp.IpAdr4 > ipPicker.IpMaxValue)
                newIp.IpAdr4 = ipPicker.IpMaxValue;
            return newIp;
        }
        private static void SelectedIpPropertyChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs e)
        {
            IpPicker ipPicker = (IpPicker)sender;
            KwlIpAdr newIp = (KwlIpAdr)e.NewValue;
            KwlIpAdr oldIp = (KwlIpAdr)e.OldValue;

            // Typing reaches this point as well as outside sets, because part changes arrive here
            // through SetNewIp.
            if (!ipPicker.isUpdatingIp)
            {
                // While the flag is set, SetNewIp in each part callback returns at once. Otherwise
                // setting part 1 to 10 while parts 2..4 still hold old values would rebuild
                // SelectedIp from that mix.
                ipPicker.BeginUpdateSelectedIp();
                // Only parts that differ are written, so unchanged parts raise no property change.
                if (ipPicker.SelectedIp1 != newIp.IpAdr1)
                    ipPicker.SelectedIp1 = newIp.IpAdr1;
                if (ipPicker.SelectedIp2 != newIp.IpAdr2)
                    ipPicker.SelectedIp2 = newIp.IpAdr2;
                if (ipPicker.SelectedIp3 != newIp.IpAdr3)
                    ipPicker.SelectedIp3 = newIp.IpAdr3;
                if (ipPicker.SelectedIp4 != newIp.IpAdr4)
                    ipPicker.SelectedIp4 = newIp.IpAdr4;
                ipPicker.EndUpdateSelectedIp();

                // The event carries the stored SelectedIp, which is the coerced value, together
                // with the previous address.
                ipPicker.OnIpSelectedChanged(ipPicker.SelectedIp, oldIp);
            }
        }

        /// <summary>
        /// This merges the four part values into a new address and stores it as SelectedIp unless
        /// != reports it equal to the current one. Storing it runs coercion and
        /// SelectedIpPropertyChanged. The method does nothing while that callback is copying an
        /// address into the parts.
        /// </summary>
        private static void SetNewIp(IpPicker ipPicker)
        {
            if (!ipPicker.isUpdatingIp)
            {
                KwlIpAdr ip = new KwlIpAdr(ipPicker.SelectedIp1, ipPicker.SelectedIp2, ipPicker.SelectedIp3,
                   ipPicker.SelectedIp4);
                if (ipPicker.SelectedIp != ip)
                    ipPicker.SelectedIp = ip;
            }
        }
        /// <summary>
        /// Begin and End bracket the part copy in SelectedIpPropertyChanged. The flag is a plain
        /// bool, not a counter, so a single End clears it whatever came before.
        /// </summary>
        private void BeginUpdateSelectedIp()
        {
            isUpdatingIp = true;
        }

        private void EndUpdateSelectedIp()
        {
            isUpdatingIp = false;
        }

        private void OnIpSelectedChanged(KwlIpAdr newIp, KwlIpAdr oldIp)
        {
            // The arguments hold both addresses and are raised from this control, so the event
            // bubbles up from here.
            IpSelectedChangedRoutedEventArgs args = new IpSelectedChangedRoutedEventArgs(SelectedIpChangedEvent);
            args.NewIp = newIp;
            args.OldIp = oldIp;
            RaiseEvent(args);
        }
    }

    /// <summary>
    /// This is the event data for SelectedIpChanged: NewIp is the address stored after the change,
    /// and OldIp is the one before it.
    /// </summary>
    public class IpSelectedChangedRoutedEventArgs : RoutedEventArgs
    {
        public KwlIpAdr NewIp { get; set; }
        public KwlIpAdr OldIp { get; set; }

        public IpSelectedChangedRoutedEventArgs(RoutedEvent routedEvent) : base(routedEvent)
        {
        }
    }
}
