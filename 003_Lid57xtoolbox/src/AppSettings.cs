using System;

namespace Lid57x_toolbox
{
    /// <summary>
    /// Settings of the toolbox, stored in settings.xml by Toolbox.Save_data/read_data.
    /// </summary>
    public class AppSettings
    {
        public bool     AutomaticallyUpdateCheck;
        public DateTime LastUpdateCheck;
    }
}
