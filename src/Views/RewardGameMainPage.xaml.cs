/*
 * Code-behind for a XAML page whose cancel handler dismisses it by popping the top page off the
 * modal navigation stack.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MathsQuiz.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RewardGameMainPage : ContentPage
    {
        public RewardGameMainPage()
        {
            InitializeComponent();
        }
        private void Cancel_Clicked(object sender, EventArgs e)
        {
            Navigation.PopModalAsync();
        }
    }
}
