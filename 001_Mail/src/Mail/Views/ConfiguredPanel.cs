using System.Collections.Generic;
namespace Mail.Views
{
    /// <summary>
    /// Fixes the progress form type of MainForm to ProgressForm for a given settings and defaults
    /// pair.
    /// </summary>
    public class ConfiguredPanel<TSettings, TDefaults> : MainForm<TSettings, TDefaults, ProgressForm> where TSettings : B.SettingsStore, new() where TDefaults : B.ConfigurableBase, new()
    {
        /// <summary>
        /// Passes every argument straight through. Null language lists reach the base unchanged.
        /// </summary>
        public ConfiguredPanel(string title, System.Drawing.Icon icon, MainForm<TSettings, TDefaults, ProgressForm>.ConfigControllerFactory controllerFactory, List<string> languages = null, List<string> hiddenLanguages = null) : base(title, icon, controllerFactory, languages, hiddenLanguages)
        {

        }

    }
}
