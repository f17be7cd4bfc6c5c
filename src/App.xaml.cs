/*
 * Loads the application's XAML, then shows a new MainPage as the app's root page.
 */
using MathsQuiz.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MathsQuiz
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            MainPage = new MainPage();
        }
    }
}
