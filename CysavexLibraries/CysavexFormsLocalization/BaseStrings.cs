using System.Threading;

namespace CysavexFormsLocalization
{
    /// <summary>
    /// Base of each program's MyStrings: looks texts up by key in the resource named by
    /// GetStringsResx, in the subclass's assembly, for the thread's current UI culture.
    /// </summary>
    public abstract class BaseStrings
    {
        protected abstract string GetStringsResx();

        protected string Get(string key)
        {
            return ResourceProvider.Get(GetStringsResx(), GetType().Assembly)
                .GetString(key, Thread.CurrentThread.CurrentUICulture);
        }
    }
}
