// Stand-in for the hidden-string table of the tray manager (App.Messages.MessageTable).
// Each accessor returns its own name as an opaque token. The resource keys the images are read under
// (GetText6-8, 103, 105, 110, 112) are these tokens too: the .resx files use them as keys. The few
// values whose shape a caller needs say which caller.
namespace App.Messages
{
    public static class MessageTable
    {
        // name the Icons images are embedded under (BookingForms.Icons.Manager)
        public static string GetText5() => "BookingForms.Icons";
        public static string GetText6() => "GetText6";
        public static string GetText7() => "GetText7";
        public static string GetText8() => "GetText8";
        // separator between the picker title and the resource id (AcuPanel.BindConfig)
        public static string GetText9() => " ";
        // font family of the panels (every panel's InitializeComponent)
        public static string GetText10() => "Microsoft Sans Serif";
        public static string GetText11() => "GetText11";
        public static string GetText12() => "GetText12";
        public static string GetText13() => "GetText13";
        public static string GetText14() => "GetText14";
        public static string GetText15() => "GetText15";
        public static string GetText16() => "GetText16";
        public static string GetText17() => "GetText17";
        public static string GetText18() => "GetText18";
        public static string GetText19() => "GetText19";
        public static string GetText20() => "GetText20";
        public static string GetText21() => "GetText21";
        public static string GetText22() => "GetText22";
        public static string GetText23() => "GetText23";
        public static string GetText24() => "GetText24";
        public static string GetText25() => "GetText25";
        public static string GetText26() => "GetText26";
        public static string GetText27() => "GetText27";
        public static string GetText28() => "GetText28";
        public static string GetText29() => "GetText29";
        public static string GetText30() => "GetText30";
        public static string GetText31() => "GetText31";
        public static string GetText32() => "GetText32";
        public static string GetText33() => "GetText33";
        public static string GetText34() => "GetText34";
        public static string GetText35() => "GetText35";
        public static string GetText36() => "GetText36";
        public static string GetText37() => "GetText37";
        public static string GetText38() => "GetText38";
        public static string GetText39() => "GetText39";
        public static string GetText40() => "GetText40";
        public static string GetText41() => "GetText41";
        public static string GetText42() => "GetText42";
        public static string GetText43() => "GetText43";
        public static string GetText44() => "GetText44";
        public static string GetText45() => "GetText45";
        public static string GetText46() => "GetText46";
        public static string GetText47() => "GetText47";
        public static string GetText48() => "GetText48";
        public static string GetText49() => "GetText49";
        public static string GetText50() => "GetText50";
        public static string GetText51() => "GetText51";
        public static string GetText52() => "GetText52";
        public static string GetText53() => "GetText53";
        public static string GetText54() => "GetText54";
        public static string GetText55() => "GetText55";
        public static string GetText56() => "GetText56";
        public static string GetText64() => "GetText64";
        public static string GetText75() => "GetText75";
        // OpenFileDialog.Filter of the text template (NotificationSettingsControl.BrowseTextTemplate_Click)
        public static string GetText92() => "*.txt|*.txt";
        // editor the templates are opened in (NotificationSettingsControl.Edit*Template_Click)
        public static string GetText93() => "notepad.exe";
        // OpenFileDialog.Filter of the HTML template (NotificationSettingsControl.BrowseHtmlTemplate_Click)
        public static string GetText94() => "*.html|*.html";
        public static string GetText95() => "GetText95";
        public static string GetText96() => "GetText96";
        public static string GetText97() => "GetText97";
        public static string GetText98() => "GetText98";
        public static string GetText99() => "GetText99";
        public static string GetText100() => "GetText100";
        public static string GetText101() => "GetText101";
        public static string GetText102() => "GetText102";
        public static string GetText103() => "GetText103";
        public static string GetText104() => "GetText104";
        public static string GetText105() => "GetText105";
        public static string GetText106() => "GetText106";
        public static string GetText107() => "GetText107";
        public static string GetText108() => "GetText108";
        public static string GetText109() => "GetText109";
        public static string GetText110() => "GetText110";
        public static string GetText111() => "GetText111";
        public static string GetText112() => "GetText112";
        public static string GetText113() => "GetText113";
        public static string GetText114() => "GetText114";
        public static string GetText115() => "GetText115";
        public static string GetText116() => "GetText116";
        public static string GetText117() => "GetText117";
        public static string GetText118() => "GetText118";
        public static string GetText119() => "GetText119";
        public static string GetText120() => "GetText120";
        public static string GetText121() => "GetText121";
        public static string GetText122() => "GetText122";
        public static string GetText123() => "GetText123";
        // marker field when none is selected, a Net2 user-field name (BookingSettingsPanel.GetMarkerField)
        public static string GetText124() => "Field10_50";
        public static string GetText125() => "GetText125";
        public static string GetText126() => "GetText126";
        public static string GetText127() => "GetText127";
        public static string GetText128() => "GetText128";
        public static string GetText129() => "GetText129";
        public static string GetText130() => "GetText130";
        public static string GetText131() => "GetText131";
        public static string GetText132() => "GetText132";
        public static string GetText133() => "GetText133";
        public static string GetText134() => "GetText134";
        public static string GetText135() => "GetText135";
        public static string GetText136() => "GetText136";
        public static string GetText137() => "GetText137";
        public static string GetText138() => "GetText138";
        public static string GetText139() => "GetText139";
        public static string GetText140() => "GetText140";
        public static string GetText141() => "GetText141";
        public static string GetText142() => "GetText142";
        public static string GetText143() => "GetText143";
        public static string GetText144() => "GetText144";
        public static string GetText145() => "GetText145";
        public static string GetText146() => "GetText146";
        public static string GetText147() => "GetText147";
        public static string GetText148() => "GetText148";
        public static string GetText149() => "GetText149";
        public static string GetText150() => "GetText150";
        public static string GetText151() => "GetText151";
        public static string GetText152() => "GetText152";
        public static string GetText153() => "GetText153";
        public static string GetText154() => "GetText154";
        public static string GetText155() => "GetText155";
        public static string GetText156() => "GetText156";
        public static string GetText157() => "GetText157";
        public static string GetText158() => "GetText158";
        public static string GetText159() => "GetText159";
        public static string GetText160() => "GetText160";
        public static string GetText161() => "GetText161";
        public static string GetText162() => "GetText162";
        public static string GetText163() => "GetText163";
        public static string GetText164() => "GetText164";
        public static string GetText165() => "GetText165";
        public static string GetText166() => "GetText166";
        public static string GetText167() => "GetText167";
        public static string GetText168() => "GetText168";
        public static string GetText169() => "GetText169";
        public static string GetText170() => "GetText170";
        public static string GetText171() => "GetText171";
        public static string GetText172() => "GetText172";
        public static string GetText173() => "GetText173";
        public static string GetText174() => "GetText174";
        public static string GetText175() => "GetText175";
        // user field the service keeps codes in when KeepsCodesInField8() is false (BookingSystemOptions.ResolveCodeField)
        public static string GetText176() => "Field9_50";
        // user field the service keeps codes in when KeepsCodesInField8() is true (BookingSystemOptions.ResolveCodeField)
        public static string GetText177() => "Field8_50";
        // user field the service cannot tag, excluded from the marker fields (BookingSystemOptions.ExcludedField)
        public static string GetText178() => "Field13_Memo";
        // prefix of the Net2 user-field names (BookingSystemOptions.GetMarkerFields)
        public static string GetText179() => "Field";
    }
}
