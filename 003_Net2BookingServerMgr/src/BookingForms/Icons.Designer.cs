namespace BookingForms
{
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  internal class Icons
  {
    internal Icons()
    {
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture
    {
      get
      {
        return global::BookingForms.Icons.resourceCulture;
      }
      set
      {
        global::BookingForms.Icons.resourceCulture = value;
      }
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager Manager
    {
      get
      {
        if (global::System.Object.ReferenceEquals(global::BookingForms.Icons.resourceMan, null))
        {
          global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(global::App.Messages.MessageTable.GetText5(), typeof(global::BookingForms.Icons).Assembly);
          global::BookingForms.Icons.resourceMan = temp;
        }
        return global::BookingForms.Icons.resourceMan;
      }
    }

    internal static global::System.Drawing.Icon LoadIcon()
    {
      object @object = global::BookingForms.Icons.Manager.GetObject(global::App.Messages.MessageTable.GetText6(), global::BookingForms.Icons.resourceCulture);
      return (global::System.Drawing.Icon)@object;
    }

    internal static global::System.Drawing.Bitmap LoadBitmap()
    {
      object @object = global::BookingForms.Icons.Manager.GetObject(global::App.Messages.MessageTable.GetText7(), global::BookingForms.Icons.resourceCulture);
      return (global::System.Drawing.Bitmap)@object;
    }

    internal static global::System.Drawing.Bitmap LoadAltBitmap()
    {
      object @object = global::BookingForms.Icons.Manager.GetObject(global::App.Messages.MessageTable.GetText8(), global::BookingForms.Icons.resourceCulture);
      return (global::System.Drawing.Bitmap)@object;
    }

    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;
  }
}
