using System;
using System.Globalization;

namespace CysavexFormsLocalization.Controls
{
    /// <summary>
    /// The language the user chose with a language button.
    /// </summary>
    public class LanguageEventArgs : EventArgs
    {
        public CultureInfo Culture { get; private set; }

        public LanguageEventArgs(CultureInfo culture)
        {
            Culture = culture;
        }
    }
}
