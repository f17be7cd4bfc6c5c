/*
 * Plain data pairing a MenuItemType value with the title shown for it.
 */
namespace MathsQuiz.Models
{
    public class HomeMenuItem
    {
        public MenuItemType Id { get; set; }

        public string Title { get; set; }
    }
}
