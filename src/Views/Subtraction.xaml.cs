/*
 * Runs one subtraction quiz. The constructor asks the first question. Each press of the equals key
 * checks the typed answer, raises the right or wrong count, records any miss and calls
 * RandomNumber. RandomNumber either draws the next question or, once the count reaches
 * numberOfQuestions, opens the score board with both totals and the missed questions. The digit,
 * clear, exit and back handlers only edit the typed answer or confirm leaving the quiz.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MathsQuiz.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Subtraction : ContentPage
    {
        private static readonly string minus = "-";
        /// <summary>
        /// Picks the number range in RandomNumber: 0, 1 or 2. ScoreBoard also receives it with the
        /// totals.
        /// </summary>
        private readonly int difficulty;
        /// <summary>
        /// Serves both as the count that ends the quiz and as the total passed to ScoreBoard.
        /// </summary>
        private readonly int numberOfQuestions;
        private System.Random num;
        private int firstNumber = 0;
        private int secondNumber = 0;
        /// <summary>
        /// Holds the answer to the question on screen. Equals_Clicked compares against it and
        /// writes it into a missed entry.
        /// </summary>
        private int total = 0;
        private int rightAnswer = 0;
        private int wrongAnswer = 0;
        /// <summary>
        /// Holds the number of the question on screen, starting at 1. Equals_Clicked raises it
        /// after every parsed answer, right or wrong.
        /// </summary>
        private int gameCount = 1;

        /// <summary>
        /// Gets one entry per wrong answer, in the order answered. A question missed twice is
        /// listed twice.
        /// </summary>
        private readonly List<string> wrongQuestions = new List<string>();

        public Subtraction(int difficulty, int numberOfQuestions)
        {
            InitializeComponent();
            this.difficulty = difficulty;
            this.numberOfQuestions = numberOfQuestions;
            RandomNumber();
        }

        public Subtraction()
        {
            InitializeComponent();
        }

        private async void RandomNumber()
        {
            // Only the heading is set here. One line per missed question is appended to it below.
            string message = "Questions you need to practice:\n\n";

            num = new System.Random();
            // Runs before gameCount is incremented, so answering question n with gameCount equal
            // to n ends the quiz.
            if (gameCount == numberOfQuestions)
            {
                foreach (string wrongAnswer in wrongQuestions)
                {
                    message += "› " + wrongAnswer + "\n";
                }

                // With no wrong answers the heading is dropped too, so the score board receives an
                // empty message.
                if (this.wrongAnswer <= 0)
                {
                    message = "";
                }

                // The running counts are cleared before the score board is pushed on top of this
                // page.
                totalRight.Text = "";
                totalWrong.Text = "";

                GC.Collect();
                await Navigation.PushModalAsync(new ScoreBoard(difficulty, rightAnswer, this.wrongAnswer, numberOfQuestions, "Subtraction", message));
            }
            else
            {
                // The same ranges as Addition's at each difficulty.
                switch (difficulty)
                {
                    case 0:
                        // Next excludes its upper bound, so Easy draws 1 to 10, Medium 4 to 15 and
                        // Hard 5 to 20, both numbers alike.
                        firstNumber = num.Next(1, 11);
                        secondNumber = num.Next(1, 11);
                        break;
                    case 1:
                        firstNumber = num.Next(4, 16);
                        secondNumber = num.Next(4, 16);
                        break;
                    case 2:
                        firstNumber = num.Next(5, 21);
                        secondNumber = num.Next(5, 21);
                        break;
                }

                // The larger number comes first, so the answer is never negative: the keypad has
                // no minus sign.
                if (firstNumber < secondNumber)
                {
                    (firstNumber, secondNumber) = (secondNumber, firstNumber);
                }
                // Example: drawing 3 and then 7 swaps the pair, so the question reads "7 - 3 = ?"
                // and total becomes 4.
                question.Text = $@"{firstNumber} {minus} {secondNumber} = ?";
                total = firstNumber - secondNumber;
            }
        }

        private void NumberButton_Clicked(object sender, EventArgs e)
        {
            var currentCell = (Button)sender;
            // Digits are appended as text, so tapping 1 then 2 makes "12".
            answer.Text += currentCell.Text;
        }

        private void Equals_Clicked(object sender, EventArgs e)
        {
            // An empty answer, or one too long for an int, fails to parse and shows the alert
            // instead.
            if (int.TryParse(answer.Text, out int result))
            {
                if (result == total)
                {
                    rightAnswer++;
                    totalRight.TextColor = Color.Green;
                    totalRight.Text = $@"Correct: {rightAnswer}";
                    // After the final answer, this call opens the score board. The clearing and
                    // the increment below still run on this page afterwards.
                    RandomNumber();
                    answer.Text = "";
                    gameCount++;
                }
                else
                {
                    // Records the question with its answer, e.g. "9 - 4 = 5", for the score board.
                    wrongQuestions.Add(question.Text.Replace("?", total.ToString()));
                    wrongAnswer++;
                    totalWrong.TextColor = Color.Red;
                    totalWrong.Text = $@"Wrong: {wrongAnswer}";
                    // This call must follow the entry recorded above, because RandomNumber
                    // overwrites question.Text and total.
                    RandomNumber();
                    answer.Text = "";
                    gameCount++;
                }
            }
            else
            {
                // Neither count nor gameCount changes and the typed text stays, so the same
                // question waits until Clear is tapped.
                DisplayAlert("Error", "Numeric values only", "Try Again!");
            }
        }

        private async void Exit_Clicked(object sender, EventArgs e)
        {
            // Tapping "Yes" returns true, and "No" returns false.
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
            // The override has to return at once, so the confirmation dialog runs later on the
            // main thread.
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
            // The page is popped only after the user confirms.
            return true;
        }

        private void ClearButton_Clicked(object sender, EventArgs e)
        {
            // Only the typed answer is cleared. The question, the counts and gameCount stay as
            // they are.
            answer.Text = "";
        }
    }
}
