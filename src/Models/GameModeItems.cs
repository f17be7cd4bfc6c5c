/*
 * Plain data pairing a GameModes value with its display title, symbol and colour text.
 */
namespace MathsQuiz.Models
{
    public class GameModeItems
    {
        public GameModes Id { get; set; }

        public string Title { get; set; }

        public string Symbol { get; set; }

        public string BackColorSetter { get; set; }
    }
}
