/*
 * Shows the rules of one learning topic. The constructor picks the title and rule text from the
 * topic it is given, then copies that title into the page's heading label. Cancel_Clicked closes
 * the page by popping the modal stack.
 */
using System;
using MathsQuiz.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MathsQuiz.Views
{
    /// <summary>
    /// Shows the rules or formulas of one learning topic, as LearnPage's tiles choose it.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LearnTopicPage : ContentPage
    {
        public LearnTopicPage(LearningTypes topic)
        {
            InitializeComponent();

            // A topic that matches no case leaves both Title and rules.Text untouched, so the
            // heading copies whatever Title already held.
            switch (topic)
            {
                case LearningTypes.BodmasFormulas:
                    // Each case sets Title before the rule text because the line after the switch
                    // copies Title into the heading.
                    Title = "BODMAS Rules";
                    rules.Text = "Work out a sum in this order:\n" +
                                 "› B: Brackets\n" +
                                 "› O: Orders (powers and roots)\n" +
                                 "› D, M: Division and Multiplication, left to right\n" +
                                 "› A, S: Addition and Subtraction, left to right\n\n" +
                                 "Example: 6 + 2 × (5 − 3) = 6 + 2 × 2 = 6 + 4 = 10";
                    break;
                case LearningTypes.BasicFormulas:
                    Title = "Basic Formulas";
                    rules.Text = "› (a + b)² = a² + 2ab + b²\n" +
                                 "› (a − b)² = a² − 2ab + b²\n" +
                                 "› a² − b² = (a + b)(a − b)\n" +
                                 "› (a + b)³ = a³ + 3a²b + 3ab² + b³";
                    break;
                case LearningTypes.PlainGeomatric:
                    Title = "Plain Geometry";
                    rules.Text = "› Rectangle: area = l × w, perimeter = 2(l + w)\n" +
                                 "› Square: area = a², perimeter = 4a\n" +
                                 "› Triangle: area = ½ × base × height, perimeter = a + b + c\n" +
                                 "› Circle: area = πr², circumference = 2πr";
                    break;
                case LearningTypes.Trignomatry:
                    Title = "Trigonometry";
                    rules.Text = "In a right triangle, for the angle θ:\n" +
                                 "› sin θ = opposite ÷ hypotenuse\n" +
                                 "› cos θ = adjacent ÷ hypotenuse\n" +
                                 "› tan θ = opposite ÷ adjacent = sin θ ÷ cos θ\n" +
                                 "› sin²θ + cos²θ = 1";
                    break;
            }
            // The same Title heads the navigation bar and this label, so the topic name shows
            // twice: once above the back item and once under it.
            topicTitle.Text = Title;
        }

        private void Cancel_Clicked(object sender, EventArgs e)
        {
            // MainPage.NavigateFromLearnPage pushes this page inside a modal NavigationPage.
            // Popping the top modal page removes that whole wrapper and uncovers the learn list.
            Navigation.PopModalAsync();
        }
    }
}
