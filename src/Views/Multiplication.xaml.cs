/*
 * Runs a multiplication quiz page: RandomNumber picks two operands in a range set by difficulty,
 * shows the larger one first and keeps their product in total, and Equals_Clicked parses the typed
 * answer, scores it, records a missed question with its answer and asks for the next question. The
 * number and clear buttons only edit the answer entry. Once numberOfQuestions answers have been
 * given, RandomNumber opens a ScoreBoard modally with the scores and a practice list. The exit
 * toolbar item and the back button both ask for confirmation before popping this modal page.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MathsQuiz.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Multiplication : ContentPage
    {
        private System.Random num;
        private int firstNumber = 0, secondNumber = 0, total = 0;
        /// <summary>
        /// gameCount starts at 1 and is raised only after RandomNumber has run for an answer, so
        /// RandomNumber sees k after the k-th answer.
        /// </summary>
        private int rightAnswer = 0, wrongAnswer = 0, gameCount = 1;
        private static readonly string multiple = "×";
        private readonly int difficulty;
        private readonly int numberOfQuestions;
        /// <summary>
        /// Each entry is a missed question with its product in place of the question mark, e.g. "7
        /// × 4 = 28".
        /// </summary>
        private readonly List<string> wrongQuestions = new List<string>();

        public Multiplication(int difficulty, int numberofQuestions)
        {
            this.difficulty = difficulty;
            this.numberOfQuestions = numberofQuestions;
            InitializeComponent();
            RandomNumber();
        }

        /// <summary>
        /// Only builds the UI. No question is generated, so total stays 0, and difficulty and
        /// numberOfQuestions stay 0.
        /// </summary>
        public Multiplication()
        {
            InitializeComponent();
        }

        private async void RandomNumber()
        {
            string rightQuestions = "Questions you need to practice:\n\n";
            num = new Random();

            // With numberOfQuestions 3, the constructor and the first answer both see 1, the
            // second answer sees 2, and the third sees 3 and ends the quiz, so three answers are
            // scored.
            if (gameCount == numberOfQuestions)
            {
                foreach (var i in wrongQuestions)
                {
                    rightQuestions += $"› {i}\n";
                }

                // With no wrong answers, ScoreBoard gets an empty string instead of the header.
                if (wrongAnswer <= 0)
                    rightQuestions = "";

                totalRight.Text = "";
                totalWrong.Text = "";
                await Navigation.PushModalAsync(new ScoreBoard(difficulty, rightAnswer, wrongAnswer, numberOfQuestions, "Multiplication", rightQuestions), true);
            }


            else switch (difficulty)
                {
                    case 0:
                        // Random.Next excludes its upper bound, so both operands here are 1 to 5.
                        firstNumber = num.Next(1, 6);
                        secondNumber = num.Next(1, 6);

                        answer.Focus();

                        // The larger operand is put first for display; the product is the same
                        // either way.
                        if (firstNumber < secondNumber)
                        {
                            question.Text = $"{secondNumber} {multiple} {firstNumber} = ?";
                            total = secondNumber * firstNumber;
                        }

                        else
                        {
                            question.Text = $"{firstNumber} {multiple} {secondNumber} = ?";
                            total = firstNumber * secondNumber;
                        }

                        break;
                    case 1:
                        // The first operand is 3 to 10 and the second is 2 to 10.
                        firstNumber = num.Next(3, 11);
                        secondNumber = num.Next(2, 11);

                        answer.Focus();

                        if (firstNumber < secondNumber)
                        {
                            question.Text = $"{secondNumber} {multiple} {firstNumber} = ?";
                            total = secondNumber * firstNumber;
                        }

                        else
                        {
                            question.Text = $"{firstNumber} {multiple} {secondNumber} = ?";
                            total = firstNumber * secondNumber;
                        }

                        break;

                    case 2:
                        // Both operands are 5 to 14. A difficulty outside 0 to 2 shows no new
                        // question and leaves total unchanged.
                        firstNumber = num.Next(5, 15);
                        secondNumber = num.Next(5, 15);

                        answer.Focus();

                        if (firstNumber < secondNumber)
                        {
                            question.Text = $"{secondNumber} {multiple} {firstNumber} = ?";
                            total = secondNumber * firstNumber;
                        }

                        else
                        {
                            question.Text = $"{firstNumber} {multiple} {secondNumber} = ?";
                            total = firstNumber * secondNumber;
                        }

                        break;
                }

        }

        //Event Handler for when user taps a number button
        private void NumberButton_Clicked(object sender, EventArgs e)
        {
            Button button = (Button)sender;

            answer.Text += button.Text;
        }

        //Equals button event handler
        private void Equals_Clicked(object sender, EventArgs e)
        {
            // Empty or non-numeric text fails to parse. It shows an alert and leaves the scores,
            // gameCount and the entry text unchanged.
            if (!int.TryParse(answer.Text, out int playerAnswer))
                DisplayAlert("Error", "Numeric values only", "Try Again!");
            else
            {

                if (playerAnswer == total)
                {
                    rightAnswer++;
                    totalRight.TextColor = Color.Green;
                    totalRight.Text = $"Correct: {rightAnswer}";
                    // RandomNumber runs before gameCount++, which gives the count it checks as
                    // described above.
                    RandomNumber();
                    answer.Text = "";
                    gameCount++;
                }

                else
                {
                    // Replacing "?" with total turns "7 × 4 = ?" into "7 × 4 = 28" for the
                    // practice list.
                    wrongQuestions.Add(question.Text.Replace("?", total.ToString()));
                    wrongAnswer++;
                    totalWrong.TextColor = Color.Red;
                    totalWrong.Text = $"Wrong: {wrongAnswer}";
                    RandomNumber();
                    answer.Text = "";
                    gameCount++;
                }
            }
        }

        //Exit event handler in toolbar item
        private async void Exit_Clicked(object sender, EventArgs e)
        {
            // Popping the modal stack assumes this page was pushed with PushModalAsync.
            if (await DisplayAlert("Confirm Exit", "Are you sure you want to exit?", "Yes", "No"))
            {
                base.OnBackButtonPressed();
                GC.Collect();
                await Navigation.PopModalAsync();
            }
        }

        //On Back Button press event handler
        protected override bool OnBackButtonPressed()
        {
            // The override has to return at once, so the confirmation dialog is posted to the main
            // thread, and returning true stops the default back navigation.
            Device.BeginInvokeOnMainThread(new Action(async () =>
            {
                if (await DisplayAlert("Confirm Exit", "Are you sure you want to exit?", "Yes", "No"))
                {
                    base.OnBackButtonPressed();
                    GC.Collect();
                    await Navigation.PopModalAsync();
                }
            }));
            return true;
        }

        //Clear button event handler
        private void ClearButton_Clicked(object sender, EventArgs e)
        {
            // Clears only the typed answer. The question, scores and count are untouched.
            answer.Text = "";
        }
    }
}
