using System;
using System.Globalization;
using System.Threading;
using CysavexFormsLocalization.Controls;
using DevComponents.DotNetBar;

namespace CysavexIdTemplate.Controls
{
    /// <summary>
    /// The programs' ribbon: calls PostInitialize once after the form's designer code has filled
    /// it, and offers a language menu (English, Dutch) that switches the thread's culture.
    /// </summary>
    public class CysavexIdRibbonControl : RibbonControl
    {
        public delegate void LanguageButtonClickEventHandler(object sender, LanguageEventArgs e);

        /// <summary>
        /// Raised after a language button has switched the thread's culture.
        /// </summary>
        public event LanguageButtonClickEventHandler LanguageButtonClick;

        private readonly ButtonItem btnLanguage = new ButtonItem("btnLanguage", "Language");
        private bool postInitialized;

        public CysavexIdRibbonControl()
        {
            AddLanguage("English", "en");
            AddLanguage("Nederlands", "nl");
        }

        private void AddLanguage(string text, string culture)
        {
            var button = new ButtonItem("btnLanguage_" + culture, text);
            button.Click += (s, e) => SetLanguage(new CultureInfo(culture));
            btnLanguage.SubItems.Add(button);
        }

        /// <summary>
        /// Sets the culture and UI culture of the thread, refreshes the ribbon's texts and tells
        /// the form.
        /// </summary>
        public void SetLanguage(CultureInfo culture)
        {
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            Refresh();
            LanguageButtonClick?.Invoke(this, new LanguageEventArgs(culture));
        }

        /// <summary>
        /// Runs once, after the designer code has added the ribbon's tabs and items.
        /// </summary>
        public virtual void PostInitialize()
        {
            if (!QuickToolbarItems.Contains(btnLanguage))
            {
                QuickToolbarItems.Add(btnLanguage);
            }
        }

        public override void EndInit()
        {
            base.EndInit();
            if (!postInitialized)
            {
                postInitialized = true;
                PostInitialize();
            }
        }
    }
}
