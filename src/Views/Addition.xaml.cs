/*
 * Runs an addition quiz page. RandomNumber draws two operands in a range set by difficulty, shows
 * the question and stores the sum in total. Digit buttons build the typed answer. Equals_Clicked
 * parses that answer, scores it, records any miss, asks RandomNumber for the next question and
 * then advances gameCount. Once gameCount equals numberOfQuestions, RandomNumber stops drawing and
 * opens a ScoreBoard with both tallies and a practice list. Exit and the back button both ask for
 * confirmation before popping the modal page.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MathsQuiz.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Addition : ContentPage
    {

        private static readonly string plus = "+";
        private readonly int difficulty;
        private readonly int numberOfQuestions;
        private System.Random num;
        private int firstNumber = 0;
        private int secondNumber = 0;
        private int total = 0;
        private int rightAnswer = 0;
        private int wrongAnswer = 0;
        /// <summary>
        /// Starts at 1 because the first question is drawn in the constructor before any answer is
        /// counted.
        /// </summary>
        private int gameCount = 1;

        /// <summary>
        /// Each entry is a missed question with the correct sum in place of the question mark, such
        /// as "3 + 4 = 7".
        /// </summary>
        private readonly List<string> wrongQuestions = new List<string>();

        public Addition(int difficulty,int numberOfQuestions)
        {
            InitializeComponent();
            this.difficulty = difficulty;
            this.numberOfQuestions = numberOfQuestions;
            RandomNumber();
        }

        /// <summary>
        /// Leaves difficulty and numberOfQuestions at 0 and draws no question, so total stays 0
        /// until RandomNumber runs.
        /// </summary>
        public Addition()
        {
            InitializeComponent();
        }

        private async void RandomNumber()
        {
            string message = "Questions you need to practice:\n\n";

            num = new System.Random();
            // gameCount is checked before Equals_Clicked increments it. With 3 questions, the
            // answers given at counts 1 and 2 draw new questions, and the answer at count 3 opens
            // the score board, so exactly 3 answers are scored.
            if (gameCount == numberOfQuestions)
            {
                foreach (string wrongAnswer in wrongQuestions)
                {
                    message += "› " + wrongAnswer + "\n";
                }

                if (this.wrongAnswer <= 0)
                {
                    // With no wrong answers, an empty practice message goes to the score board
                    // instead of a bare heading.
                    message = "";
                }

                totalRight.Text = "";
                totalWrong.Text = "";

                GC.Collect();
                await Navigation.PushModalAsync(new ScoreBoard(difficulty,rightAnswer, this.wrongAnswer,numberOfQuestions, "Addition", message));

            }
            else {
                // Operand ranges have exclusive upper bounds. Case 0 gives 1 to 10 each, so sums
                // of 2 to 20. Case 1 gives 4 to 15, and case 2 gives 5 to 20. Any other difficulty
                // keeps the previous question and total.
                switch (difficulty)
                {
                    case 0:
                        {
                            firstNumber = num.Next(1, 11);
                            secondNumber = num.Next(1, 11);
                            question.Text = $@"{firstNumber} {plus} {secondNumber} = ?";
                            total = firstNumber + secondNumber;
                            break;
                        }

                    case 1:
                        {
                            firstNumber = num.Next(4, 16);
                            secondNumber = num.Next(4, 16);
                            question.Text = $@"{firstNumber} {plus} {secondNumber} = ?";
                            total = firstNumber + secondNumber;
                            break;
                        }
                    case 2:
                        {
                            firstNumber = num.Next(5, 21);
                            secondNumber = num.Next(5, 21);
                            question.Text = $@"{firstNumber} {plus} {secondNumber} = ?";
                            total = firstNumber + secondNumber;
                            break;
                        }

                }
            }
        }

        private void NumberButton_Clicked(object sender, EventArgs e)
        {
            var currentCell = (Button)sender;
            // Appends the pressed button's label, so digits build the answer left to right until
            // Clear or Equals resets it.
            answer.Text += currentCell.Text;
        }

        private void Equals_Clicked(object sender, EventArgs e)
        {

            // Empty or non-numeric input fails the parse, so the alert is shown and neither the
            // score nor gameCount changes.
            if (int.TryParse(answer.Text, out int result))
            {
                if (result == total)
                {
                    rightAnswer++;
                    totalRight.TextColor = Color.Green;
                    totalRight.Text = $@"Correct: {rightAnswer}";
                    RandomNumber();
                    answer.Text = "";
                    gameCount++;
                }
                else
                {
                    // Fills the question mark with the correct total, so the practice list shows
                    // the right answer.
                    wrongQuestions.Add(question.Text.Replace("?", total.ToString()));
                    wrongAnswer++;
                    totalWrong.TextColor = Color.Red;
                    totalWrong.Text = $@"Wrong: {wrongAnswer}";
                    RandomNumber();
                    answer.Text = "";
                    gameCount++;
                }
            }
            else
            {
                DisplayAlert("Error", "Numeric values only", "Try Again!");
            }

        }

        private async void Exit_Clicked(object sender, EventArgs e)
        {
            var action = await DisplayAlert("Confirm Exit", "Are you sure you want to exit?", "Yes", "No");
            if (action == true)
            {
                base.OnBackButtonPressed();
                GC.Collect();
                await Navigation.PopModalAsync();

            }
        }

        protected override bool OnBackButtonPressed()
        {
            // The dialog is awaited on the main thread. Returning true at once consumes the press,
            // so the page only closes if the user confirms.
            Device.BeginInvokeOnMainThread(async () =>
            {
                var result = await DisplayAlert("Confirm Exit", "Are you sure you want to exit?", "Yes", "No");
                if (result == true)
                {
                    base.OnBackButtonPressed();
                    GC.Collect();
                    await Navigation.PopModalAsync();

                }

            });
            return true;
        }


        private void ClearButton_Clicked(object sender, EventArgs e)
        {
            answer.Text = "";
        }
    }
}
