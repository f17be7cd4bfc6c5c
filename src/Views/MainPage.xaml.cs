using MathsQuiz.Models;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MathsQuiz.Views
{
    /// <summary>
    /// The root page: the menu as its flyout, the start page as its detail, and the navigation
    /// that the menu, the practice list and the learn list ask of it.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : FlyoutPage
    {
        // Indexed by difficulty, 0 to 2, as the quiz pages and ScoreBoard read it.
        private static readonly string[] difficulties = { "Easy", "Medium", "Hard" };
        // The counts at which ScoreBoard calls a score perfect at each difficulty.
        private static readonly int[] numbersOfQuestions = { 8, 15, 25 };

        public MainPage()
        {
            InitializeComponent();
        }

        public async Task NavigateFromMenu(int id)
        {
            IsPresented = false;
            switch ((MenuItemType)id)
            {
                case MenuItemType.GameMode:
                    await Navigation.PushModalAsync(new NavigationPage(new HomePage()));
                    break;
                case MenuItemType.Learn:
                    await Navigation.PushModalAsync(new NavigationPage(new LearnPage()));
                    break;
                case MenuItemType.Share:
                    await Share.RequestAsync("Improve your elementary Maths with Maths Quiz!", "Maths Quiz");
                    break;
                case MenuItemType.RateUs:
                    await Launcher.OpenAsync("market://details?id=" + AppInfo.PackageName);
                    break;
                case MenuItemType.Play:
                    await Navigation.PushModalAsync(new NavigationPage(new RewardGameMainPage()));
                    break;
            }
        }

        public async Task NavigateFromHome(int id)
        {
            string choice = await DisplayActionSheet("Choose a difficulty", "Cancel", null, difficulties);
            int difficulty = Array.IndexOf(difficulties, choice);
            if (difficulty < 0)
                return;

            await PlayGame((GameModes)id, difficulty, numbersOfQuestions[difficulty]);
        }

        /// <summary>
        /// Opens a new quiz of the mode, as the practice list and the score board's Play Again ask.
        /// </summary>
        public async Task PlayGame(GameModes mode, int difficulty, int numberOfQuestions)
        {
            Page quiz;
            switch (mode)
            {
                case GameModes.Subtraction:
                    quiz = new Subtraction(difficulty, numberOfQuestions);
                    break;
                case GameModes.Multiplication:
                    quiz = new Multiplication(difficulty, numberOfQuestions);
                    break;
                case GameModes.Division:
                    quiz = new Division(difficulty, numberOfQuestions);
                    break;
                default:
                    quiz = new Addition(difficulty, numberOfQuestions);
                    break;
            }
            await Navigation.PushModalAsync(new NavigationPage(quiz));
        }

        public async Task NavigateFromLearnPage(int id)
        {
            await Navigation.PushModalAsync(new NavigationPage(new LearnTopicPage((LearningTypes)id)));
        }
    }
}
