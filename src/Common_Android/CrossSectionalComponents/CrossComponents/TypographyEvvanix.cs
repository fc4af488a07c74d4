using Android.App;

namespace Common_Android.CrossSectionalComponents.CrossComponents
{
    /// <summary>
    /// The brand's typography for a screen's texts.
    /// </summary>
    public class TypographyEvvanix
    {
        public static TypographyEvvanix Intance { get; } = new TypographyEvvanix();

        /// <summary>
        /// The typefaces are assets of the device build; the stand-in phone draws no fonts, so the
        /// screen keeps its texts as they are.
        /// </summary>
        public void SetActivity(Activity activity)
        {
        }
    }
}
