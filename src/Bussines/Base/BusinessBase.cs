namespace Bussines.Base
{
    /// <summary>
    /// Gives each facade one shared instance.
    /// </summary>
    public class BusinessBase<T> where T : new()
    {
        private static T instance;

        public static T Instance => instance ??= new T();
    }
}
