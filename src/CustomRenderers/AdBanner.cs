/*
 * A Xamarin.Forms view that carries an ad unit identifier as a bindable string property, empty by
 * default.
 */
using Xamarin.Forms;

namespace MathsQuiz.CustomRenderers
{
    public class AdBanner : View
    {
        /// <summary>
        /// OneWay binding pushes source changes into the view, never back.
        /// </summary>
        public static readonly BindableProperty AdUnitIdProperty =
            	BindableProperty.Create(nameof(AdUnitId), typeof(string), typeof(AdBanner), string.Empty, BindingMode.OneWay);
        public string AdUnitId
        {
            get => (string)GetValue(AdUnitIdProperty);
            set => SetValue(AdUnitIdProperty, value);
        }
    }
}
