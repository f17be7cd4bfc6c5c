/*
 * Plain data pairing a LearningTypes value with its display title, symbol and colour text.
 */
namespace MathsQuiz.Models
{
    public class LearningItems
    {
        public LearningTypes Id { get; set; }

        public string Title { get; set; }

        public string Symbol { get; set; }

        public string BackColorSetter { get; set; }
    }
}
