using System.Collections;
using System.Linq;
using HRMSApp.Models;
using Xamarin.Forms;

namespace HRMSApp.Assets.Controls
{
    /// <summary>
    /// A scrolling row (or column) with one view per item of ItemsSource, built from ItemTemplate
    /// with the item as its BindingContext. A new ItemsSource rebuilds the views.
    /// </summary>
    public class HorizontalList : ScrollView
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(HorizontalList),
                propertyChanged: (bindable, oldValue, newValue) => ((HorizontalList)bindable).BuildItems());

        private readonly StackLayout _itemsLayout = new StackLayout { Spacing = 0 };

        public HorizontalList()
        {
            Content = _itemsLayout;
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// Set once in XAML, before ItemsSource is bound.
        /// </summary>
        public DataTemplate ItemTemplate { get; set; }

        public StackOrientation ListOrientation
        {
            get => _itemsLayout.Orientation;
            set
            {
                _itemsLayout.Orientation = value;
                Orientation = value == StackOrientation.Horizontal ? ScrollOrientation.Horizontal : ScrollOrientation.Vertical;
            }
        }

        /// <summary>
        /// Brings the view of the item whose IsSelected is true into sight; does nothing when no
        /// item is selected.
        /// </summary>
        public void ScrollToSelectedItem()
        {
            var selectedView = _itemsLayout.Children.FirstOrDefault(v => v.BindingContext is TabsModel tab && tab.IsSelected);
            if (selectedView != null)
                ScrollToAsync(selectedView, ScrollToPosition.MakeVisible, false);
        }

        private void BuildItems()
        {
            _itemsLayout.Children.Clear();
            if (ItemsSource == null || ItemTemplate == null)
                return;

            foreach (var item in ItemsSource)
            {
                var view = (View)ItemTemplate.CreateContent();
                view.BindingContext = item;
                _itemsLayout.Children.Add(view);
            }
        }
    }
}
