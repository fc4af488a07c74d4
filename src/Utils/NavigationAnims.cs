/*
 * Animation choices that callers pass to NavigationClass.SetAnimation when building a navigation.
 */
namespace BradeLia.Droid.Modules.Utils
{
    public class NavigationAnims
    {
        public enum AnimType
        {
            DEFAULT,
            FROM_LOAD_PAGE,
            TO_LOAD_PAGE
        }
    }
}
