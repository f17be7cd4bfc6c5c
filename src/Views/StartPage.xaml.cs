/*
 * Start screen whose button handlers each open a page modally, wrapping it in a new NavigationPage
 * so that page gets its own navigation stack for later pushes.
 */
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MathsQuiz.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StartPage : ContentPage
    {
        private Dictionary<int, NavigationPage> MenuPages = new Dictionary<int, NavigationPage>();

        public StartPage()  
        {
            // Builds the controls declared in the paired XAML file.
            InitializeComponent();
        }

        private void btnPractice_Clicked(object sender, EventArgs e)
        {
            // The second argument asks for an animated transition.
            Navigation.PushModalAsync(new NavigationPage(new HomePage()), true);
        }

        private void btnLearn_Clicked(object sender, EventArgs e)
        {
            Navigation.PushModalAsync(new NavigationPage(new LearnPage()));
        }

        private void btnPlayNow_Clicked(object sender, EventArgs e)
        {
            Navigation.PushModalAsync(new NavigationPage(new RewardGameMainPage()));

        }
    }
}
