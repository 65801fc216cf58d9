namespace BookingForms
{
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.13.0.0")]
  internal sealed class AppSettings : global::System.Configuration.ApplicationSettingsBase
  {
    public AppSettings()
    {
    }

    public static AppSettings Instance()
    {
      return global::BookingForms.AppSettings.defaultInstance;
    }

    private static global::BookingForms.AppSettings defaultInstance = ((global::BookingForms.AppSettings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new global::BookingForms.AppSettings()));
  }
}
