// Part of the phone stand-in that hosts the app (what Android's renderers do): it turns the page on
// top into text. In visual-tree order it writes every visible label, input, button, tappable
// element and list row, and numbers what the user can use, so that commands can name it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using DLToolkit.Forms.Controls;
using Xamarin.Forms;
using XamForms.Controls;
using Calendar = XamForms.Controls.Calendar;

namespace Phone
{
    /// <summary>
    /// Something on the screen the user can use: its number is its index + 1.
    /// </summary>
    internal sealed class Usable
    {
        public Usable(string line, Element element, Action tap)
        {
            Line = line;
            Element = element;
            Tap = tap;
        }

        public string Line { get; }

        public Element Element { get; }

        /// <summary>
        /// What tapping it does, when that is not the element's own tap (a row, a gesture).
        /// </summary>
        public Action Tap { get; }
    }

    /// <summary>
    /// Reads one page into lines and usable elements. Runs on the UI thread.
    /// </summary>
    internal sealed class ScreenReader
    {
        private static readonly FieldInfo[] ColorFields = typeof(Color).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Where(f => f.FieldType == typeof(Color)).ToArray();

        public List<string> Lines { get; } = new List<string>();

        public List<Usable> Usables { get; } = new List<Usable>();

        /// <summary>
        /// The texts of the row being read, added to the lines of usable elements inside it
        /// ("@ row texts"), so they can be found by the row they are in.
        /// </summary>
        private string _row;

        public void Read(Element element) => Walk(element, false);

        /// <summary>
        /// inRow: the element is inside a tappable element or row whose line already shows its
        /// texts, so only usable elements get lines of their own.
        /// </summary>
        private void Walk(Element element, bool inRow)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            if (element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any() && !(element is Button || element is ImageButton))
            {
                Use(view, "tap " + Texts(view), () =>
                {
                    foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                        tap.SendTapped(view);
                });
                WalkRow(view, Texts(view));
                return;
            }
            switch (element)
            {
                case Label label:
                    if (!inRow && !string.IsNullOrEmpty(LabelText(label)))
                        Lines.Add(LabelText(label));
                    return;
                case Entry entry:
                    Use(entry, "entry " + entry.Placeholder + ": " + (entry.IsPassword ? new string('*', (entry.Text ?? "").Length) : entry.Text));
                    return;
                case Editor editor:
                    Use(editor, "editor " + editor.Placeholder + ": " + editor.Text);
                    return;
                case Picker picker:
                    Use(picker, "picker " + picker.Title + ": " + (picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "(none)")
                        + " {" + string.Join(" | ", picker.Items) + "}");
                    return;
                case DatePicker datePicker:
                    Use(datePicker, "date " + datePicker.Date.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture));
                    return;
                case Switch toggle:
                    Use(toggle, "switch " + (toggle.IsToggled ? "on" : "off"));
                    return;
                case Button button:
                    Use(button, "button " + (string.IsNullOrEmpty(button.Text) ? SourceName(button.ImageSource) : button.Text));
                    return;
                case ImageButton imageButton:
                    Use(imageButton, "imagebutton " + SourceName(imageButton.Source));
                    return;
                case Calendar calendar:
                    ReadCalendar(calendar);
                    return;
                case FlowListView flowList:
                    ReadFlowList(flowList, inRow);
                    return;
                case ListView list:
                    ReadList(list);
                    return;
            }
            WalkChildren(element, inRow);
        }

        private void WalkChildren(Element element, bool inRow)
        {
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                Walk(child, inRow);
        }

        /// <summary>
        /// Reads the usable elements inside a row or tappable element whose line shows texts.
        /// </summary>
        private void WalkRow(Element row, string texts)
        {
            var outer = _row;
            _row = outer ?? texts;
            WalkChildren(row, true);
            _row = outer;
        }

        private void Use(VisualElement element, string line, Action tap = null)
        {
            Usables.Add(new Usable(line + (element.IsEnabled ? "" : " (disabled)") + (_row != null ? " @ " + _row : ""), element, tap));
            Lines.Add("[" + Usables.Count + "] " + Usables[Usables.Count - 1].Line);
        }

        private void ReadCalendar(Calendar calendar)
        {
            Use(calendar, "calendar");
            foreach (var day in calendar.SpecialDates ?? Enumerable.Empty<SpecialDate>())
                Lines.Add("    " + day.Date.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture) + " " + ColorName(day.BackgroundColor) + (day.Selectable ? "" : " (not selectable)"));
        }

        /// <summary>
        /// Every row is tappable, as on the phone (ItemTapped / ItemSelected).
        /// </summary>
        private void ReadList(ListView list)
        {
            var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            for (int i = 0; i < cells.Count; i++)
            {
                int index = i;
                var cell = cells[i];
                var text = cell is TextCell textCell ? textCell.Text + " | " + textCell.Detail : cell is ViewCell viewCell ? Texts(viewCell.View) : "";
                Use(list, "row " + text, () => list.NotifyRowTapped(index, cell));
                if (cell is ViewCell rowCell && rowCell.View != null)
                    WalkRow(rowCell.View, text);
            }
        }

        /// <summary>
        /// One line per item. Items are tappable as rows when the list has FlowItemTappedCommand;
        /// otherwise an item with a tap gesture inside shows through it, and any other as
        /// "- texts".
        /// </summary>
        private void ReadFlowList(FlowListView list, bool inRow)
        {
            var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            for (int i = 0; i < cells.Count; i++)
            {
                if (!(cells[i] is ViewCell cell) || !(cell.View is Layout<View> columns))
                    continue;
                foreach (var column in columns.Children.ToList())
                {
                    if (!column.IsVisible)
                        continue;
                    if (list.FlowItemTappedCommand != null)
                    {
                        Use(list, "row " + Texts(column), () => list.FlowItemTap(column.BindingContext));
                        WalkRow(column, Texts(column));
                    }
                    else if (inRow || HasTapGesture(column))
                    {
                        Walk(column, inRow);
                    }
                    else
                    {
                        Lines.Add("- " + Texts(column));
                        WalkRow(column, Texts(column));
                    }
                }
            }
        }

        private static bool HasTapGesture(Element element) =>
            (element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
            || ((IElementController)element).LogicalChildren.Any(HasTapGesture);

        /// <summary>
        /// The visible label texts inside an element, or its image names when it has no text.
        /// </summary>
        private static string Texts(Element element)
        {
            var texts = new List<string>();
            var images = new List<string>();
            Collect(element, texts, images);
            return string.Join(" | ", texts.Count > 0 ? texts : images);
        }

        private static void Collect(Element element, List<string> texts, List<string> images)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            if (element is Label label && !string.IsNullOrEmpty(LabelText(label)))
                texts.Add(LabelText(label));
            else if (element is Button button && !string.IsNullOrEmpty(button.Text))
                texts.Add(button.Text);
            else if (element is Image image && image.Source != null)
                images.Add(SourceName(image.Source));
            foreach (var child in ((IElementController)element).LogicalChildren)
                Collect(child, texts, images);
        }

        /// <summary>
        /// A label's text on one line.
        /// </summary>
        private static string LabelText(Label label)
        {
            var text = label.FormattedText != null ? label.FormattedText.ToString() : label.Text;
            return text == null ? null : Regex.Replace(text, @"\s*\n\s*", " ").Trim();
        }

        private static string SourceName(ImageSource source)
        {
            switch (source)
            {
                case null: return "";
                case FileImageSource file: return file.File;
                case UriImageSource uri: return uri.Uri?.ToString();
                default: return source.GetType().Name;
            }
        }

        public static string ColorName(Color color)
        {
            var named = ColorFields.FirstOrDefault(f => (Color)f.GetValue(null) == color);
            return named != null ? named.Name : color.ToHex();
        }
    }
}
