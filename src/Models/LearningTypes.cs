/*
 * Four learning topics; implicit values run 0 to 3 in declared order.
 */
namespace MathsQuiz.Models
{
    public enum LearningTypes
    {
        BodmasFormulas,
        BasicFormulas,
        PlainGeomatric,
        Trignomatry
    }
}
