/*
 * Contract with one parameterless method for showing an interstitial advertisement.
 */
namespace MathsQuiz
{
    public interface IAdInterstitial
    {
        void ShowAd();
    }
}
