/*
 * Drives the whole app through a Phone that each test builds afresh. Tap feeds in typed taps, and
 * each one runs to completion along with whatever the app posted. Screen returns the page title,
 * the lines on screen and any open alert or sheet as text. Helpers read the question on screen
 * with a regex, work out its answer and type it digit by digit, so tests can play whole quizzes
 * and then check the score board, the navigation and the dialogs. Whatever the phone prints, such
 * as escaped exceptions or unmatched taps, goes into a writer that several tests check is empty.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using MathsQuiz.Models;
using MathsQuiz.Views;
using PhoneHost;
using Xamarin.Forms;
using Xunit;

// Application.Current, Device.PlatformServices and MessagingCenter are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MathsQuiz.Tests
{
    /// <summary>
    /// Drives the app as the stand-in phone host does: typed taps in, the screen's text out.
    /// </summary>
    public sealed class AppTests : IDisposable
    {
        /// <summary>
        /// Matches a question line, for example "9 - 4 = ?", giving 9, "-" and 4. Score board
        /// entries start with "› ", so they never match.
        /// </summary>
        static readonly Regex Question = new Regex(@"^(\d+) (\S) (\d+) =.*$", RegexOptions.Multiline);

        /// <summary>
        /// Collects the phone's output: "? tap" for a tap that found no target and "! Type:
        /// message" for an exception. An empty writer therefore means every tap landed and nothing
        /// escaped.
        /// </summary>
        readonly StringWriter errors = new StringWriter();
        readonly Phone phone;

        public AppTests()
        {
            // xUnit builds this class anew for every test, so each test starts on a fresh App at
            // its start page.
            phone = new Phone(errors);
        }

        /// <summary>
        /// Unsubscribing lets only the next test's phone collect alerts and sheets.
        /// </summary>
        public void Dispose() => phone.Dispose();

        string Tap(params string[] taps)
        {
            foreach (string tap in taps)
                phone.Tap(tap);
            // Every tap has already drained its posted work by this point, so the text includes
            // alerts that the taps raised.
            return phone.Screen();
        }

        /// <summary>The shown question's answer; subtraction never below zero, division exact.</summary>
        int Solution()
        {
            // Reads the first question line on screen. It fails if none is shown, for example on
            // the score board.
            Match question = Question.Match(phone.Screen());
            int first = int.Parse(question.Groups[1].Value);
            int second = int.Parse(question.Groups[3].Value);
            switch (question.Groups[2].Value)
            {
                case "+": return first + second;
                // Subtraction puts the larger number first, so this checks the answer is never
                // below zero.
                case "-": Assert.True(first >= second, question.Value); return first - second;
                case "×": return first * second;
                // Any other sign is taken as division, and the remainder check asserts the
                // question divides exactly.
                default: Assert.Equal(0, first % second); return first / second;
            }
        }

        /// <summary>
        /// Types each digit as its own tap, then taps "✔". For 42 that is "4", "2", "✔".
        /// </summary>
        string Answer(int value) => Tap(value.ToString().Select(digit => digit.ToString()).Append("✔").ToArray());

        /// <summary>
        /// Answers the given number of questions and returns the screen after the last one. When
        /// these are the quiz's final questions, that screen is the score board.
        /// </summary>
        string AnswerAll(int questions)
        {
            for (int answered = 1; answered < questions; answered++)
                Answer(Solution());
            return Answer(Solution());
        }

        [Fact]
        public void StartsOnTheWelcomePageWithItsMenu()
        {
            string screen = phone.Screen();
            Assert.StartsWith("== Welcome ==", screen);
            // Both buttons are on the welcome page itself, before the menu opens.
            Assert.Contains("[Practice]\n[Learn]", screen);

            screen = Tap("menu");
            Assert.StartsWith("== Menu ==", screen);
            // The menu lists four rows. Play is not among them, so the reward game test calls
            // NavigateFromMenu directly.
            Assert.Contains("- 📋 Practice\n- 💡 Learn\n- 💌 Share\n- ❤ Rate us", screen);
        }

        [Theory]
        [InlineData(false, "Practice", "== Practice ==\n[‹ Back]\nPractice Maths")]
        [InlineData(true, "Practice", "== Practice ==\n[‹ Back]\nPractice Maths")]
        [InlineData(false, "Learn", "== Learn ==\n[‹ Back]\nBasic Maths")]
        [InlineData(true, "Learn", "== Learn ==\n[‹ Back]\nBasic Maths")]
        public void PracticeAndLearnOpenFromTheStartPageAndTheMenu(bool fromMenu, string tap, string page)
        {
            if (fromMenu)
                Tap("menu");
            // The page and the way back to Welcome are the same whether it is reached from a
            // button or from a menu row.
            Assert.StartsWith(page, Tap(tap));
            Assert.StartsWith("== Welcome ==", Tap("‹ Back"));
        }

        [Theory]
        [InlineData("Add", "Easy", "Addition", 8)]
        [InlineData("Subtract", "Hard", "Subtraction", 25)]
        [InlineData("Multiply", "Medium", "Multiplication", 15)]
        [InlineData("Divide", "Easy", "Division", 8)]
        public void QuizIsScoredOnTheScoreBoard(string tile, string difficulty, string mode, int questions)
        {
            // Picking a tile asks for a difficulty. The sheet lists the three levels, then Cancel.
            Assert.Contains("! Choose a difficulty\n[Easy]\n[Medium]\n[Hard]\n[Cancel]", Tap("Practice", tile));
            Tap(difficulty);

            Assert.Contains("Correct: 1", Answer(Solution()));
            // Built before the wrong answer, in the same "question = answer" form that the quiz
            // records. Adding 1 below makes sure the answer is wrong.
            string missed = Question.Match(phone.Screen()).Value.Replace("?", Solution().ToString());
            Assert.Contains("Wrong: 1", Answer(Solution() + 1));

            // An empty answer raises the numeric alert without counting as an answer.
            Assert.Contains("! Error\n! Numeric values only\n[Try Again!]", Tap("✔"));
            // The "1" typed here is cleared, so the next answer parses without it.
            Tap("Try Again!", "1", "Clear");
            Assert.Contains("Correct: 2", Answer(Solution()));

            // Three questions are answered already, so this plays the rest. With one wrong, Easy's
            // 8 questions score 7.
            string screen = AnswerAll(questions - 3);
            Assert.StartsWith("== Score Board ==", screen);
            Assert.Contains($"{questions - 1}\nScore out of {questions}\n{mode}/{difficulty}\nⓘ You seems great at {mode}.", screen);
            Assert.Contains("Questions you need to practice:\n\n› " + missed + "\n", screen);

            // Exit on the score board goes back to Welcome, not to the practice list.
            Assert.StartsWith("== Welcome ==", Tap("Exit"));
            Assert.Empty(errors.ToString());
        }

        [Theory]
        [InlineData("Medium", 15, 3, 12)]
        [InlineData("Hard", 25, 4, 14)]
        public void DivisionAsksFromItsDifficultysRange(string difficulty, int questions, int least, int most)
        {
            Tap("Practice", "Divide", difficulty);
            // Each question's numbers are checked before it is answered, so every one of the
            // quiz's questions is tested, the last included.
            for (int answered = 0; answered < questions; answered++)
            {
                Match question = Question.Match(phone.Screen());
                Assert.InRange(int.Parse(question.Groups[1].Value), least, most);
                Assert.InRange(int.Parse(question.Groups[3].Value), least, most);
                Answer(Solution());
            }
        }

        [Fact]
        public void CancelledDifficultyStaysOnThePracticeList()
        {
            // Cancel is not in the difficulty list, so NavigateFromHome returns without opening a
            // quiz. Answering the sheet closes it.
            Assert.StartsWith("== Practice ==", Tap("Practice", "Divide", "Cancel"));
            Assert.DoesNotContain("! Choose a difficulty", phone.Screen());
        }

        [Fact]
        public void QuizExitsOnlyWhenConfirmed()
        {
            Tap("Practice", "Add", "Easy");
            // The Exit button and the back button raise the same confirmation. "No" leaves the
            // quiz where it was.
            Assert.Contains("! Confirm Exit\n! Are you sure you want to exit?\n[Yes]\n[No]", Tap("Exit"));
            Assert.StartsWith("== Addition ==", Tap("No"));
            Assert.Contains("! Are you sure you want to exit?", Tap("back"));
            Assert.StartsWith("== Addition ==", Tap("No"));

            // "Yes" pops only the quiz, uncovering the practice list it was started from.
            Assert.StartsWith("== Practice ==", Tap("Exit", "Yes"));
            Tap("Add", "Easy");
            Assert.StartsWith("== Practice ==", Tap("back", "Yes"));
        }

        [Theory]
        [InlineData("BODMAS Rules", "› B: Brackets")]
        [InlineData("Basic Formulas", "› (a + b)² = a² + 2ab + b²")]
        [InlineData("Plain Geometry", "› Circle: area = πr², circumference = 2πr")]
        [InlineData("Trigonometry", "› sin²θ + cos²θ = 1")]
        public void LearnTopicShowsItsRules(string topic, string rule)
        {
            string screen = Tap("Learn", topic);
            // The title heads the screen, then the back item, then the same title as the page's
            // heading label.
            Assert.StartsWith($"== {topic} ==\n[‹ Back]\n{topic}\n", screen);
            Assert.Contains(rule, screen);
            Assert.StartsWith("== Learn ==", Tap("‹ Back"));
        }

        [Fact]
        public void PlayFromTheMenuOpensTheRewardGame()
        {
            ((MainPage)Application.Current.MainPage).NavigateFromMenu((int)MenuItemType.Play);
            // The reward game opens with Cancel as its first line.
            Assert.StartsWith("== Play Game ==\n[Cancel]", phone.Screen());
            Assert.StartsWith("== Welcome ==", Tap("Cancel"));
        }

        [Theory]
        [InlineData("Share")]
        [InlineData("Rate us")]
        public void ShareAndRateUsReachThePhone(string row)
        {
            Assert.StartsWith("== Welcome ==", Tap("menu", row));
            // Xamarin.Essentials has no implementation on this host, so Share and Launcher throw.
            // The phone prints the exception and the app stays on Welcome.
            Assert.StartsWith("! NotImplementedInReferenceAssemblyException: ", errors.ToString());
        }

        [Fact]
        public void PlayAgainStartsTheSameGameAgain()
        {
            Tap("Practice", "Divide", "Medium");
            AnswerAll(15);
            Assert.StartsWith("== Division ==", Tap("Play Again"));
            // Play Again keeps the mode, the difficulty and the question count, so answering all
            // 15 correctly scores 15 out of 15.
            Assert.Contains("15\nScore out of 15\nDivision/Medium\n", AnswerAll(15));

            Tap("Play Again");
            // Exiting a quiz started by Play Again goes straight back to Welcome.
            Assert.StartsWith("== Welcome ==", Tap("Exit", "Yes"));
            Assert.Empty(errors.ToString());
        }

        [Fact]
        public void PlayNowAndRewardGameOpenTheRewardGame()
        {
            Assert.StartsWith("== Play Game ==", Tap("Play Now"));
            Assert.StartsWith("== Welcome ==", Tap("Cancel"));
            // The Reward Game tile on the practice list opens the same game, and its Cancel
            // returns to that list.
            Assert.StartsWith("== Play Game ==", Tap("Practice", "Reward Game"));
            Assert.StartsWith("== Practice ==", Tap("Cancel"));
        }

        [Fact]
        public void BackOnTheScoreBoardOpensThePracticeList()
        {
            Tap("Practice", "Add", "Easy");
            AnswerAll(8);
            // The back button on the score board goes to the practice list, and a new quiz can
            // start from there.
            Assert.StartsWith("== Practice ==", Tap("back"));
            Assert.StartsWith("== Addition ==", Tap("Add", "Easy"));
            Assert.StartsWith("== Practice ==", Tap("Exit", "Yes"));
            Assert.StartsWith("== Welcome ==", Tap("‹ Back"));
            Assert.Empty(errors.ToString());
        }

        [Fact]
        public void MenuRowOpensOnItsSecondTap()
        {
            // The Practice row has already been tapped once here. The next line checks that a
            // second tap on it still opens the page.
            Tap("menu", "Practice", "‹ Back");
            Assert.StartsWith("== Practice ==", Tap("menu", "Practice"));
        }
    }
}
