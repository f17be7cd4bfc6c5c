/*
 * Runs a division quiz page. RandomNumber picks a dividend that the divisor divides exactly, shows
 * it as the question and keeps the quotient in total. Equals_Clicked checks the typed answer
 * against total, updates the right and wrong tallies, records missed questions, then asks
 * RandomNumber for the next one. RandomNumber compares gameCount with numberOfQuestions, and when
 * they match it opens a ScoreBoard modal with the results instead of a new question.
 */
using System;
using System.Collections.Generic;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MathsQuiz.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Division : ContentPage
    {
        private readonly int difficulty;
        private readonly int numberOfQuestions;
        private Random num;
        private static readonly string divide = "÷";
        private int firstNumber = 0;
        private int secondNumber = 0;
        /// <summary>
        /// The exact quotient of the question on screen, which Equals_Clicked compares the parsed
        /// answer against.
        /// </summary>
        private int total = 0;
        private int rightAnswer = 0;
        private int wrongAnswer = 0;
        /// <summary>
        /// Counts up from 1. It is raised only after RandomNumber has already run for the next
        /// question, so RandomNumber sees the count before the answer just given is added.
        /// </summary>
        private int gameCount = 1;
        /// <summary>
        /// Holds the missed questions with their correct answers filled in, for the practice list
        /// on the score board.
        /// </summary>
        private readonly List<string> wrongQuestions = new List<string> { };

        public Division(int difficulty, int numberofQuestions)
        {
            this.difficulty = difficulty;
            numberOfQuestions = numberofQuestions;
            InitializeComponent();
            RandomNumber();
        }

        /// <summary>
        /// Leaves difficulty and numberOfQuestions at 0 and generates no question.
        /// </summary>
        public Division()
        {
            InitializeComponent();
        }

        private async void RandomNumber()
        {
            string message = "Questions you need to practice:\n\n";
            num = new Random();
            // With 3 questions, the constructor shows question 1. The first two answers call this
            // method while gameCount is still 1 and then 2, so they show questions 2 and 3. The
            // third answer arrives with gameCount 3, which opens the score board.
            if (gameCount == numberOfQuestions)
            {
                foreach (string wrongAnswer in wrongQuestions)
                {
                    message = message + "› " + wrongAnswer + "\n";
                }

                // With no wrong answers, the header alone is not passed on, and an empty message
                // is sent instead.
                if (this.wrongAnswer <= 0)
                {
                    message = "";
                }
                totalRight.Text = "";
                totalWrong.Text = "";
                await Navigation.PushModalAsync(new ScoreBoard(difficulty, rightAnswer, this.wrongAnswer, numberOfQuestions, "Division", message));
            }
            else
            {
                if (difficulty == 0)
                {
                    // Next excludes its upper bound, so both numbers fall in 1 to 9. The divisor
                    // is never zero, so the remainder test is always valid.
                    firstNumber = num.Next(1, 10);
                    secondNumber = num.Next(1, 10);
                    if ((firstNumber % secondNumber) == 0)
                    {
                        total = firstNumber / secondNumber;
                        question.Text = firstNumber + " " + divide + " " + secondNumber + " = ?";
                    }
                    else
                    {
                        // Redraws both numbers until the remainder is zero, so integer division
                        // gives the exact answer. For example, 8 and 3 leave a remainder of 2 and
                        // are redrawn, while 8 and 4 give a total of 2.
                        do
                        {
                            firstNumber = num.Next(1, 10);
                            secondNumber = num.Next(1, 10);
                            total = firstNumber / secondNumber;
                            question.Text = firstNumber + " " + divide + " " + secondNumber + " = ?";
                        } while ((firstNumber % secondNumber) != 0);
                    }
                }
                else if (difficulty == 1)
                {
                    // Both numbers fall in 3 to 12.
                    firstNumber = num.Next(3, 13);
                    secondNumber = num.Next(3, 13);
                    if ((firstNumber % secondNumber) == 0)
                    {
                        total = firstNumber / secondNumber;
                        question.Text = firstNumber + " " + divide + " " + secondNumber + " = ?";
                    }
                    else
                    {
                        do
                        {
                            firstNumber = num.Next(3, 13);
                            secondNumber = num.Next(3, 13);
                            total = firstNumber / secondNumber;
                            question.Text = firstNumber + " " + divide + " " + secondNumber + " = ?";
                        } while ((firstNumber % secondNumber) != 0);
                    }
                }
                else if (difficulty == 2)
                {
                    // Both numbers fall in 4 to 14. Only this level also moves focus to the answer
                    // entry.
                    firstNumber = num.Next(4, 15);
                    secondNumber = num.Next(4, 15);
                    answer.Focus();
                    if ((firstNumber % secondNumber) == 0)
                    {
                        total = firstNumber / secondNumber;
                        question.Text = firstNumber + " " + divide + " " + secondNumber + " =?";
                    }
                    else
                    {
                        do
                        {
                            firstNumber = num.Next(4, 15);
                            secondNumber = num.Next(4, 15);
                            total = firstNumber / secondNumber;
                            question.Text = firstNumber + " " + divide + " " + secondNumber + " = ?";
                        } while ((firstNumber % secondNumber) != 0);
                    }
                }
            }
        }

        private void NumberButton_Clicked(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            {
                // Each digit tapped is added to the end of the answer text, so tapping 1 then 2
                // gives "12".
                answer.Text += button.Text;
            }
        }

        private void Equals_Clicked(object sender, EventArgs e)
        {
            // Text that does not parse, including an empty entry, only shows an alert. The tallies
            // and gameCount stay as they are.
            if (!int.TryParse(answer.Text, out int result))
            {
                DisplayAlert("Error", "Numeric values only", "Try Again!");
            }
            else if (result == total)
            {
                rightAnswer = rightAnswer + 1;
                totalRight.TextColor = Color.Green;
                totalRight.Text = "Correct: " + rightAnswer;
                RandomNumber();
                answer.Text = "";
                gameCount = gameCount + 1;
            }
            else
            {
                // Replaces the question mark with the quotient, so "8 ÷ 4 = ?" is saved as "8 ÷ 4
                // = 2".
                wrongQuestions.Add(question.Text.Replace("?", total.ToString()));
                wrongAnswer = wrongAnswer + 1;
                totalWrong.TextColor = Color.Red;
                totalWrong.Text = "Wrong: " + wrongAnswer;
                RandomNumber();
                answer.Text = "";
                gameCount = gameCount + 1;
            }
        }

        private async void Exit_Clicked(object sender, EventArgs e)
        {
            if (await DisplayAlert("Confirm Exit", "Are you sure you want to exit?", "Yes", "No"))
            {
                base.OnBackButtonPressed();
                GC.Collect();
                await Navigation.PopModalAsync();
            }
        }

        protected override bool OnBackButtonPressed()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (await DisplayAlert("Confirm Exit", "Are you sure you want to exit?", "Yes", "No"))
                {
                    base.OnBackButtonPressed();
                    GC.Collect();
                    await Navigation.PopModalAsync();
                }
            });
            // Returning true stops the default back navigation. The page is popped only if the
            // user confirms in the dialog queued above.
            return true;
        }

        private void ClearButton_Clicked(object sender, EventArgs e)
        {
            answer.Text = "";
        }
    }
}
