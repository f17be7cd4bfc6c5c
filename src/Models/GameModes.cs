/*
 * Four arithmetic quiz modes; implicit values run 0 to 3 in declared order.
 */
namespace MathsQuiz.Models
{
    public enum GameModes
    {
        Addition,
        Multiplication,
        Subtraction,
        Division
    }
}
