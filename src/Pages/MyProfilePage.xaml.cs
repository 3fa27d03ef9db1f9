/*
 * Links the profile page to its view model when it appears, and forces a garbage collection when
 * it disappears.
 */
using System;

using Xamarin.Forms;

namespace HRMSApp.Pages
{
	public partial class MyProfilePage : Base.CustomPage
	{
		public MyProfilePage()
		{
			InitializeComponent();
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			// The binding context must be a MyProfilePageViewModel, or the cast throws; an
			// existing page reference is kept.
			if (((ViewModels.MyProfilePageViewModel)this.BindingContext).MyProfilePage == null)
			{
				((ViewModels.MyProfilePageViewModel)this.BindingContext).MyProfilePage = this;
			}
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			System.GC.Collect();
		}
	}
}
