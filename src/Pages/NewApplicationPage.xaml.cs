using System;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using HRMSApp.Assets.Controls;
using HRMSApp.Models;
using HRMSApp.Models.Entities;
using HRMSApp.Pages.Base;
using HRMSApp.Services;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMSApp.Pages
{
    public partial class NewApplicationPage : CustomPage
    {
        public NewApplicationPage() : this(null)
        {
        }

        public NewApplicationPage(Leave data)
        {
            // A null Leave is replaced with an empty one so the constructor can read data.Count
            // without a null check.
            if (data == null) data = new Leave();

            InitializeComponent();
            //APPLY EXISTING DATA
            #region APPLY EXISTING DATA
            cboLeaveType.Items.Clear();
            // The "None" entry keeps index 0 as "no leave type selected", which the selection
            // handler relies on by offsetting every other index by one.
            cboLeaveType.Items.Add( "None" );
            if (DataService.Leaves != null)
            {
                foreach (var leave in DataService.Leaves)
                {
                    cboLeaveType.Items.Add(leave.Type);
                }
            }
            cboLeaveType.SelectedIndexChanged += CboLeaveType_SelectedIndexChanged;

            // Until a leave type is chosen, the end date can't be earlier than today; selecting a
            // type replaces this limit with the leave period.
            dtLeaveToDate.MinimumDate = DateTime.Now.Date;

            nudTakenCount.Value = data.Count;

            lblStatus.Text = "";
            Status = LeaveStatus.Pending;
            // The status label binds to this page's Status property, so the page itself is set as
            // its binding context.
            lblStatus.SetBinding(Label.TextProperty, nameof(Status));
            lblStatus.BindingContext = this;
            #endregion

            //ADD SAVE BUTTON
            #region SAVE BUTTON
            var toolbarItem = new ToolbarItem
            {
                Text = "Save",
                Icon = "baseline_done_outline_24.png",
                Command = SaveCommand
            };
            Title = $"Add Leave";
            ToolbarItems.Add(toolbarItem);
            #endregion

            //ADD TEXT COLOR
            #region TEXT COLOR
            txtDescription.HasBorder = false;
            txtDescription.Unfocused += TxtDescription_Unfocused;
            #endregion

            //ADD ATTACH COMMAND
            #region ATTACH COMMAND
            var attachIconResource = Device.RuntimePlatform == Device.iOS ? Device.Idiom == TargetIdiom.Tablet ? "baseline_attachment_ios_28.png" : "baseline_attachment_ios_20.png" : "baseline_attachment_android_20.png";
            var (_, attachLeft) = layAttachment.CreateIconButton(0, attachIconResource, "Documents", AttachCommand);
            attachLeft.HorizontalOptions = LayoutOptions.StartAndExpand;
            attachLeft.VerticalOptions = LayoutOptions.CenterAndExpand;
            layAttachment.Margin = new Thickness( 0 );
            #endregion
        }

        #region LEAVE BALANCE TEMPLATE
        /// <summary>
        /// Each access builds a new template. It has six columns: the leave type gets 1.5 star
        /// width and the five numeric columns get 1 star each.
        /// </summary>
        private static DataTemplate LeaveBalanceTemplate => new DataTemplate( () =>
        {
            var grid = new Grid
            {
                Padding = new Thickness( 10, 5, 10, 5 ),
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow( grid, 0 );

            grid.ColumnDefinitions.Add( new ColumnDefinition { Width = new GridLength( 1.5, GridUnitType.Star ) } );
            for ( int column = 1; column < 6; column++ )
                grid.ColumnDefinitions.Add( new ColumnDefinition { Width = new GridLength( 1, GridUnitType.Star ) } );

            // The binding paths line up with the column index, so the order must match the header
            // labels added in the selection handler.
            var paths = new[] { "LeaveType", "CurrentBalance", "AllreadyApplied", "AvailableBalance", "ApplyingFor", "ClosingBalance" };
            for ( int column = 0; column < paths.Length; column++ )
            {
                var label = new Label();
                Grid.SetColumn( label, column );
                label.SetBinding( Label.TextProperty, paths[column] );
                label.SetDynamicResource( VisualElement.StyleProperty, "LeaveDarkBlueLabel" );
                grid.Children.Add( label );
            }

            var layout = new StackLayout { Spacing = 0 };
            layout.Children.Add( grid );
            layout.Children.Add( new BoxView
            {
                HeightRequest = 1,
                BackgroundColor = Color.Silver,
                HorizontalOptions = LayoutOptions.FillAndExpand
            } );
            return layout;
        } );
        #endregion

        private void CboLeaveType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sender is Picker picker && picker.SelectedIndex > 0)
            {
                // Picker index 0 is the "None" entry, so index N maps to DataService.Leaves[N -
                // 1]; the list order must match the order the items were added in the constructor.
                var leave = DataService.Leaves[picker.SelectedIndex - 1];

                cboLeaveType.TextColor = leave == null ? Color.Silver : Color.Black;
                // The taken count is reset before the period limits change and is then set from
                // the selected leave, so the value from the previous leave type never survives the
                // switch.
                nudTakenCount.Value = 0;
                // The minimum and maximum dates are both set from the leave period, so neither
                // picker can go outside it; if StartPeriod is later than EndPeriod, the range is
                // inverted.
                dtLeaveFromDate.MinimumDate = leave.StartPeriod;
                dtLeaveToDate.MinimumDate = leave.StartPeriod;
                dtLeaveFromDate.MaximumDate = leave.EndPeriod;
                dtLeaveToDate.MaximumDate = leave.EndPeriod;
                nudTotalAllocated.Value = leave.Allocated;
                nudTakenCount.Value = leave.Count;
                lblLeaveType.Text = leave.Name;

                //ADD LEAVE HEADER
                #region LEAVE HEADER
                layHeader.Children.Clear();
                var options = LayoutOptions.CenterAndExpand;
                layHeader.Children.Add( CreateHeaderLabel( "Leave Type", 0, options ) );
                layHeader.Children.Add( CreateHeaderLabel( "Current Balance", 1, options ) );
                layHeader.Children.Add( CreateHeaderLabel( "Already\nApplied", 2, options ) );
                layHeader.Children.Add( CreateHeaderLabel( "Available\nBalance", 3, options ) );
                layHeader.Children.Add( CreateHeaderLabel( "Applying\nFor", 4, options ) );
                layHeader.Children.Add( CreateHeaderLabel( "Closing\nBalance", 5, options ) );
                #endregion

                //CALCULATE APPLY NUMBER
                #region CALCULATE APPLY NUMBER
                void AutoUpdateNudTotalUI()
                {
                    // Applied total is the taken count minus the previous count plus the count
                    // being applied now; for example, 5 taken, 2 previous and 3 applying gives 6.
                    nudTotalAppliedNum.Value = ( nudTakenCount.Value - lblPreviousLeaveCount.Value ) + lblApplyingLeaveCount.Value;
                }

                void AutoFillMonthlyPlanEntry()
                {
                    // Monthly plan used is half the applied total, so 6 applied gives 3 used. With
                    // a monthly plan of 10, available is then 10 - 3 = 7.
                    lblMonthlyPlanUsed.Value = nudTotalAppliedNum.Value / 2;
                    lblMonthlyPlanAvailable.Value = nudMonthlyPlan.Value - lblMonthlyPlanUsed.Value;
                }

                void AutoFillClosingBalanceEntry()
                {
                    // Closing balance is allocated minus applied, so 20 allocated and 6 applied
                    // leaves 14.
                    nudClosingBalance.Value = nudTotalAllocated.Value - nudTotalAppliedNum.Value;
                }

                nudTotalAppliedNum.Value = 0;
                #endregion

                //CALCULATE YEARLY NUDS
                #region CALCULATE YEARLY NUDS
                YearlyNudHandler.ValidYearlyNuds = new[] { lblPreviousLeaveCount, lblApplyingLeaveCount, nudTotalAppliedNum };
                YearlyNudHandler.ValidBaseYearlyNuds = new[] { nudTakenCount, nudTotalAllocated };

                // The handlers are static and get pointed at this page's controls on each
                // selection, so whichever selection ran last decides which page they act on.
                YearlyNudHandler.X = nudClosingBalance;
                YearlyNudHandler.Y = lblAvailableBalance;
                YearlyNudHandler.YBase = nudTotalAllocated;
                // Base callbacks leave out the monthly-plan fill, while the regular callbacks run
                // all three in order: the total first, because the monthly and closing values read
                // nudTotalAppliedNum.
                YearlyNudHandler.BaseCallbacks = new Action[] { AutoUpdateNudTotalUI, AutoFillClosingBalanceEntry };
                YearlyNudHandler.Callbacks = new Action[] { AutoUpdateNudTotalUI, AutoFillMonthlyPlanEntry, AutoFillClosingBalanceEntry };
                #endregion

                //CALCULATE MONTHLY NUDS
                #region CALCULATE MONTHLY NUDS
                MonthlyNudHandler.ValidMonthlyNuds = new[] { lblMonthlyPlanUsed };
                MonthlyNudHandler.ValidBaseMonthlyNuds = new[] { nudMonthlyPlan };

                MonthlyNudHandler.Y = lblMonthlyPlanAvailable;
                MonthlyNudHandler.YBase = nudMonthlyPlan;
                MonthlyNudHandler.BaseCallbacks = new Action[] { AutoUpdateNudTotalUI, AutoFillMonthlyPlanEntry };
                MonthlyNudHandler.Callbacks = new Action[] { AutoUpdateNudTotalUI, AutoFillMonthlyPlanEntry, AutoFillClosingBalanceEntry };
                #endregion

                //ADD COUNT TYPE
                #region COUNT TYPE
                if (!layEndDate.Children.Any()) layEndDate.Children.Add( GetLeaveBatches() );
                #endregion

                //UPDATE VIEW
                #region UPDATE VIEW
                ( Content as ScrollView ).ForceLayout();
                #endregion
            }
            else
            {
                //REMOVE LEAVE BATCHES
                #region REMOVE LEAVE BATCHES
                layHeader.Children.Clear();
                layEndDate.Children.Clear();

                lblMonthlyPlanUsed.Value = 0;
                lblMonthlyPlanAvailable.Value = 0;

                // Clearing every handler reference on "None" stops the static handlers from
                // updating controls or running callbacks for a leave that is no longer selected.
                YearlyNudHandler.ValidYearlyNuds = null;
                YearlyNudHandler.ValidBaseYearlyNuds = null;
                YearlyNudHandler.X = null;
                YearlyNudHandler.Y = null;
                YearlyNudHandler.YBase = null;
                YearlyNudHandler.Callbacks = null;

                MonthlyNudHandler.ValidMonthlyNuds = null;
                MonthlyNudHandler.ValidBaseMonthlyNuds = null;
                MonthlyNudHandler.Y = null;
                MonthlyNudHandler.YBase = null;
                MonthlyNudHandler.Callbacks = null;

                YearlyNudHandler.BaseCallbacks = null;
                YearlyNudHandler.Callbacks = null;
                MonthlyNudHandler.BaseCallbacks = null;
                MonthlyNudHandler.Callbacks = null;

                if(sender is Picker p) p.TextColor = Color.Silver;
                nudTakenCount.Value = 0;
                #endregion
            }
        }

        private void OnTxtDescriptionPropertyChanged()
        {
            lblPlaceholder.IsVisible = string.IsNullOrEmpty( txtDescription.Text );
        }

        /// <summary>
        /// The property change handler writes the new value back to ErrorText only when the
        /// bindable object is this page.
        /// </summary>
        public static readonly BindableProperty ErrorTextProperty =
            BindableProperty.Create(nameof(ErrorText), typeof(string), typeof(CustomTextEditor), propertyChanged:
                (bindable, oldValue, newValue) =>
                {
                    if (bindable is NewApplicationPage control)
                        control.ErrorText = (string)newValue;
                });

        public string ErrorText { get => (string)GetValue(ErrorTextProperty); set => SetValue(ErrorTextProperty, value); }

        private void TxtDescription_Unfocused( object sender, FocusEventArgs e )
        {
            // The previous error is cleared first, so a valid description leaves the error label
            // empty.
            lblError.Text = ErrorText = null;
            bool isInvalid = false;
            // Only spaces are trimmed, so a description made of tabs or newlines alone still
            // passes as non-empty.
            if ( txtDescription.Text == null || txtDescription.Text.Trim( ' ' ).Length == 0 )
            {
                isInvalid = true;
                ErrorText = "Description is required";
            }
            else if ( txtDescription.Text.Length > 140 )
            {
                isInvalid = true;
                ErrorText = "Please limiit you message to 140 characters";
            }
            lblError.Text = ErrorText;
        }

        #region COMMANDS

        #region ATTACH COMMAND
        /// <summary>
        /// Each access builds a new command instance.
        /// </summary>
        public IAsyncCommand AttachCommand => new AsyncCommand( Attach );

        private async Task Attach()
        {
            // Cancel or dismiss returns "Cancel" or null, which matches no case, so nothing
            // happens.
            var result = await DisplayActionSheet( "Select Format", "Cancel", null, "Capture Image", "Select Image" );
            switch(result)
            {
                case "Capture Image":
                    await Capture();
                    break;
                case "Select Image":
                    await SelectPicture();
                    break;
            }
        }

        private async Task Capture()
        {
            //FOR PHOTO
            #region FOR PHOTO

            var permissionStatus = await DependencyService.Get<INToolKitPermission>().RequestPermissionsAsync_Camera();
            if ( permissionStatus == Plugin.Permissions.Abstractions.PermissionStatus.Granted )
            {
                await CrossMedia.Current.Initialize();
                // Capture also requires photo picking support, so a device that has a camera but
                // can't pick photos is reported as having no camera.
                if ( !CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsPickPhotoSupported )
                    await ShowPopup( "No camera available." );
                else
                {
                    // Small size keeps the stored image small; the file is null if the user
                    // cancels.
                    var file = await CrossMedia.Current.TakePhotoAsync( new StoreCameraMediaOptions
                    {
                        PhotoSize = PhotoSize.Small // High, Large, Medium, Small, Full,
                    } );
                    await SavePicture( file );
                }
            }

            #endregion
        }

        private async Task SelectPicture()
        {
            //FOR PICTURE
            #region FOR PICTURE
            var permissionStatus = await DependencyService.Get<INToolKitPermission>().RequestPermissionsAsync_Photos();
            if ( permissionStatus == Plugin.Permissions.Abstractions.PermissionStatus.Granted )
            {
                await CrossMedia.Current.Initialize();
                if ( !CrossMedia.Current.IsPickPhotoSupported )
                    await ShowPopup( "This device doesn't support picture selection" );
                else
                {
                    MediaFile file = null;
                    file = await CrossMedia.Current.PickPhotoAsync();
                    await SavePicture( file );
                }
            }
            #endregion
        }

        private async Task SavePicture( MediaFile file )
        {
            // A cancelled capture or pick yields a null file, which is ignored here.
            if ( file is null ) return;
            var ret = await DependencyService.Get<INToolKitFile>().WriteBase64StringToFileAsync( file.GetStream(), file.Path );
        }
        #endregion

        #region SAVE COMMAND
        public IAsyncCommand SaveCommand => new AsyncCommand( Save );
        private async Task Save()
        {
        }
        #endregion
        #endregion
    }
}
