/*
 * Builds the home screen's list of four arithmetic game modes and passes a tapped mode, as an
 * integer, to the app's root MainPage for navigation. It also opens a reward game modally and
 * closes the top modal page.
 */
using MathsQuiz.Models;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MathsQuiz.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
        /// <summary>
        /// Re-read on each use; the cast gives null when the application's main page is not a
        /// MainPage.
        /// </summary>
        MainPage rootPage => Application.Current.MainPage as MainPage;

        List<GameModeItems> gameModes;

        public HomePage()
        {
            InitializeComponent();
            gameModes = new List<GameModeItems>
            {
                new GameModeItems()
                {
                    Id = GameModes.Addition,
                    Title = "Add",
                    Symbol = "plus.png",
                },
                 new GameModeItems()
                {
                    Id = GameModes.Subtraction,
                    Title = "Subtract",
                    Symbol = "minus.png",
                },
                  new GameModeItems()
                {
                    Id = GameModes.Multiplication,
                    Title = "Multiply",
                    Symbol = "multiply.png",
                },
                   new GameModeItems()
                {
                    Id = GameModes.Division,
                    Title = "Divide",
                    Symbol = "divide.png",
                }
            };

            ListViewModes.ItemsSource = gameModes;
            ListViewModes.ItemSelected += async (sender, e) =>
            {
                // Clearing the selection below raises ItemSelected again with a null item, which
                // this skips.
                if (e.SelectedItem == null) return;
                // The mode enum is passed on as its underlying integer value.
                Int32 id = (Int32)(e.SelectedItem as GameModeItems).Id;
                await rootPage.NavigateFromHome(id);
                // Runs only after navigation completes, so the same mode can be tapped again.
                ListViewModes.SelectedItem = null;
            };
        }

        private void btnRewardGame_Clicked(object sender, EventArgs e)
        {
            // The NavigationPage wrapper gives the reward game its own navigation stack inside the
            // modal.
            Navigation.PushModalAsync(new NavigationPage(new RewardGameMainPage()));
        }

        private void Cancel_Clicked(object sender, EventArgs e)
        {
           Navigation.PopModalAsync();
        }
    }
}
