/*
 * Forwards a tap on a bound StackLayout to the document's open-file command, passing the document
 * itself.
 */
using HRMSApp.Models;
using System;
using Xamarin.Forms;
namespace HRMSApp.Pages.Subviews
{
  public partial class DocumentsView : ContentView
  {
    public DocumentsView()
    {
      InitializeComponent();
    }
    void TapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
      // The casts throw if the sender is not a StackLayout or its binding context is not a
      // Document.
      var document = (Document)((StackLayout)sender).BindingContext;
      if (document == null)
        return;
      if (document.OpenFileTapCommand != null)
      {
        document.OpenFileTapCommand.Execute(document);
      }
    }
  }
}
