// Part of the phone stand-in that hosts the app (what Android's renderers do for pages): it knows
// which pages are on screen, sends them Appearing / Disappearing when that changes (push, pop,
// modal, MainPage or side-menu Detail change) and marks them platform-enabled, so that their
// alerts and action sheets reach the phone.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;

namespace Phone
{
    /// <summary>
    /// The pages on screen. Runs on the UI thread.
    /// </summary>
    internal sealed class PageWatcher
    {
        private static readonly PropertyInfo IsPlatformEnabled = typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        private List<Page> _shown = new List<Page>();

        /// <summary>
        /// The page the user sees: the innermost page on screen, or the side menu's page while
        /// it is open (the app's menu page is a plain page).
        /// </summary>
        public static Page TopPage()
        {
            var pages = ShownPages();
            var flyout = pages.OfType<FlyoutPage>().FirstOrDefault();
            return flyout != null && flyout.IsPresented ? flyout.Flyout : pages.LastOrDefault();
        }

        /// <summary>
        /// The pages on screen, outermost first: the top modal page or MainPage, with the current
        /// page of each navigation stack and both parts of a side-menu page.
        /// </summary>
        private static List<Page> ShownPages()
        {
            var pages = new List<Page>();
            var main = Application.Current?.MainPage;
            var modals = main?.Navigation.ModalStack;
            AddShown(modals != null && modals.Count > 0 ? modals[modals.Count - 1] : main, pages);
            return pages;
        }

        private static void AddShown(Page page, List<Page> pages)
        {
            if (page == null)
                return;
            pages.Add(page);
            if (page is NavigationPage navigation)
                AddShown(navigation.CurrentPage, pages);
            else if (page is FlyoutPage flyout)
            {
                AddShown(flyout.Flyout, pages);
                AddShown(flyout.Detail, pages);
            }
        }

        /// <summary>
        /// After each piece of UI work: when the pages on screen changed, the ones that left get
        /// Disappearing, the new ones are platform-enabled (so their alerts reach the phone) and
        /// get Appearing, as Android's renderers do.
        /// </summary>
        public void Track()
        {
            for (int round = 0; round < 10; round++)
            {
                var now = ShownPages();
                if (now.SequenceEqual(_shown))
                    return;
                var before = _shown;
                _shown = now;
                foreach (var page in Enumerable.Reverse(before).Where(p => !now.Contains(p)))
                    ((IPageController)page).SendDisappearing();
                foreach (var page in now.Where(p => !before.Contains(p)))
                {
                    if (!page.IsPlatformEnabled)
                        IsPlatformEnabled.SetValue(page, true);
                    ((IPageController)page).SendAppearing();
                }
            }
        }

        /// <summary>
        /// The app closes: every shown page gets Disappearing.
        /// </summary>
        public void HideAll()
        {
            foreach (var page in Enumerable.Reverse(_shown))
                ((IPageController)page).SendDisappearing();
            _shown.Clear();
        }
    }
}
