/*
 * Shows four fixed learning topics in a list and, when one is picked, asks the app's root page to
 * navigate by that topic's numeric id. The list is built in the constructor after
 * InitializeComponent, which creates ListViewLearn. A cancel handler closes the page by popping a
 * modal.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using MathsQuiz.Models;

namespace MathsQuiz.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LearnPage : ContentPage
    {
        List<LearningItems> learningModes;

        /// <summary>
        /// Resolved on each access; the as cast yields null when the main page is not a MainPage.
        /// </summary>
        MainPage RootPage => Application.Current.MainPage as MainPage;

        public LearnPage()
        {
            InitializeComponent();
            
            learningModes = new List<LearningItems>
            {
                new LearningItems{ Id = LearningTypes.BodmasFormulas,       Title = "BODMAS Rules",     Symbol = "±", BackColorSetter = "#bb86fc" },
                new LearningItems{ Id = LearningTypes.BasicFormulas,        Title = "Basic Formulas",   Symbol = "‽", BackColorSetter = "#bb86fc" },
                new LearningItems{ Id = LearningTypes.PlainGeomatric,       Title = "Plain Geometry",   Symbol = "∆", BackColorSetter = "#bb86fc" },
                new LearningItems{ Id = LearningTypes.Trignomatry,          Title = "Trigonometry",     Symbol = "℮", BackColorSetter = "#bb86fc" }
            };

            ListViewLearn.ItemsSource = learningModes;
            ListViewLearn.ItemSelected += async (sender, e) =>
            {
                // Clearing the selection below raises ItemSelected again with null, and this
                // return ignores that event.
                if (e.SelectedItem == null)
                    return;

                // The target is picked by the enum's underlying integer, not its name.
                int id = (int)((LearningItems)e.SelectedItem).Id;
                await RootPage.NavigateFromLearnPage(id);

                // Without this reset, tapping the same topic again would not raise ItemSelected.
                ListViewLearn.SelectedItem = null;
            };
            
        }
        void Cancel_Clicked(object sender, EventArgs e)
        {
            // Assumes this page is on the modal stack.
            Navigation.PopModalAsync();
        }
    }
}
