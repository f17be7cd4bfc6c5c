/*
 * Five home menu entries; implicit values run 0 to 4 in declared order.
 */
namespace MathsQuiz.Models
{
    public enum MenuItemType
    {
        GameMode,
        Learn,
        Share,
        RateUs,
        Play
    }
}
