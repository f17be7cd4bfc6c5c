using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MathsQuiz.Views;
using MathsQuiz.Models;

namespace MathsQuiz.Views
{
    ///<summary>
    /// Computes the users score with states of messages to display for improvement.
    /// The category stated and approach the users to practice a certain amount of questions.
    /// Category of game, Difficulty and number of questions answered.
    /// The questions are categorized in state levels i.e. Easy, Medium, and Hard.
    ///</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScoreBoard : ContentPage
    {
        private int difficulty;
        private int numberOfQuestions;
        private string gameMode;
        private string message;
        private IAdInterstitial adInterstitial;

        private MainPage RootPage => Application.Current.MainPage as MainPage;
        
        /// <summary>
        /// The constructer gets the interstitial ad service.
        /// </summary>
        
        public ScoreBoard()
        {
            InitializeComponent();
            // DependencyService returns null when no implementation of IAdInterstitial is
            // registered on the platform.
            adInterstitial = DependencyService.Get<IAdInterstitial>();
        }

        // Navigation to the main menu.
        private void Cancel_Clicked(object sender, EventArgs e)
        {
            //To collect garbage value from memory.
            GC.Collect();
            // Assigning MainPage replaces the whole page tree, so this page and any navigation
            // stack above it are dropped rather than popped.
            Application.Current.MainPage = new MainPage();
        }

        /// <summary>

        /// This function allow the users to view the score of their performance based on practise questions.
        /// It stated score board performance, message while viewing score board and the summary of the math challenge with levels.
        /// There are 3 states the users can determine their performance based on the answered questions showed in the score board.
        /// Math category with easy, medium and hard. each state has three level state messages to load.

        /// </summary>
        public ScoreBoard(int difficulty,int rightAnswer, int wrongAnswer, int numberOfQuestions, string gameMode, string message)
        {
            //Variable to collect the selected user input.
            this.difficulty = difficulty;
            // Mode, difficulty and question count are kept so the replay handler can start a new
            // game with the same settings.
            this.numberOfQuestions = numberOfQuestions;
            this.gameMode = gameMode;
            this.message = message;
            // Runs after the fields are set but before any named element is used. The x:Name
            // fields stay null until InitializeComponent has run.
            InitializeComponent();

            //Variable set to value to be displayed in xaml label.
            rightAnswerlbl.Text = rightAnswer.ToString();
            scoreMsg.Text = "Score out of "+ numberOfQuestions.ToString();
            // Builds text such as "addition/Medium" for difficulty 1. A difficulty outside 0 to 2
            // yields "addition/", and the switch below then sets no message.
            gameModes.Text = gameMode + '/' + (difficulty == 0 ? "Easy" : difficulty == 1 ? "Medium" : difficulty == 2 ? "Hard" : "");

            //Improve message state, conditional messages to be load when user finish their game.
            //Group conditions with difficulty level.
            switch(difficulty)
            {
                //Easy Level state
                case 0:
                    // Easy bands: 0 to 4 right gets the practice hint, 5 to 7 the "great" hint,
                    // exactly 8 the "perfect" hint. Any count above 8 matches no branch and leaves
                    // improvelbl at its empty XAML text.
                    if((rightAnswer <= 4))
                    { improvelbl.Text = "ⓘ You need to practice a lot!";}
                    else if((rightAnswer > 4) && (rightAnswer < 8))
                    { improvelbl.Text = "ⓘ You seems great at " + gameMode + ".";  }
                    else if(rightAnswer == 8)
                    { improvelbl.Text = "ⓘ Great! You're perfect at " + gameMode + "."; }
                    break;

                //Medium Level state
                case 1:
                    // Medium uses fixed bands: 8 or fewer, 9 to 14, and exactly 15. Above 15 no
                    // message is set. The bands do not depend on numberOfQuestions.
                    if (rightAnswer <= 8)
                    { improvelbl.Text = "ⓘ You need to practice a lot!"; }
                    else if ((rightAnswer > 8) && (rightAnswer < 15))
                    { improvelbl.Text = "ⓘ You seems great at " + gameMode + "."; }
                    else if (rightAnswer == 15)
                    { improvelbl.Text = "ⓘ Great! You're perfect at " + gameMode + "."; }
                    break;

                //Hard Level state
                case 2:
                    // Hard uses 18 or fewer, 19 to 24, and exactly 25. Above 25 no message is set.
                    if (rightAnswer <= 18)
                    { improvelbl.Text = "ⓘ You need to practice a lot!"; }
                    else if ((rightAnswer > 18) && (rightAnswer < 25))
                    { improvelbl.Text = "ⓘ You seems great at " + gameMode + "."; }
                    else if (rightAnswer == 25)
                    { improvelbl.Text = "ⓘ Great! You're perfect at " + gameMode + "."; }
                    break;
            } 

            //Group conditions with message in displaed in practise question based on answered questions. 
            //Validation. Show/Hide messages when using scoreboard in navigation.
            //Recommend questions for improve practise.
            if (!String.IsNullOrEmpty(message))
            { stackPractiseQuestions.IsVisible = true; practiseQuestions.Text = message; }
            else
            { stackPractiseQuestions.IsVisible = false; }
            
        }

        // Navigation to play again with the current game. 
        private async void PlayAgain_Clicked(object sender, EventArgs e)
        {
            //To collect garbage value from memory.
            GC.Collect();

            //When the user engage with play again button, a new game of the same mode opens over a new main page.
            Application.Current.MainPage = new MainPage();
            await RootPage.PlayGame((GameModes)Enum.Parse(typeof(GameModes), gameMode), difficulty, numberOfQuestions);
        }

        
        // OnBackButtonPressed will allow to collect the garbage value after page navigate backward. 
        protected override bool OnBackButtonPressed()
        {
            //To collect garbage value from memory.
            GC.Collect(); 

            //This navigation opens the practice list over a new main page.
            Application.Current.MainPage = new MainPage();
            RootPage.Navigation.PushModalAsync(new NavigationPage(new HomePage()));
            // Back is handled here: MainPage has been replaced, so the base handler would return
            // false and the phone would close the app.
            return true;
        }

        // Navigation to home page.
        private void HomeButton_Clicked(object sender, EventArgs e)
        {
            //To collect garbage value from memory.
            GC.Collect();
            // Does the same as the toolbar Exit item. Both rebuild MainPage from scratch.
            Application.Current.MainPage = new MainPage();
        }
    }
}
