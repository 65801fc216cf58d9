// Stand-in for the hidden-string table of the manager library (Localization.LocalizedStrings).
// Each accessor returns its own name as an opaque token; formats keep the placeholders their
// callers pass arguments for, and the few values whose shape a caller needs say which caller.
namespace Localization
{
    public static class LocalizedStrings
    {
        public static string A() => "A";
        public static string a() => "a";
        public static string B() => "B";
        public static string b() => "b";
        // format with three arguments: exception type, message, stack trace (AppStartup.OnThreadException)
        public static string C() => "C {0} {1} {2}";
        public static string c() => "c";
        // format with one argument (AppStartup.OnUnhandledException)
        public static string D() => "D {0}";
        public static string d() => "d";
        // pipe server: this machine (ServiceClient.Connect, MessagePipe ctor)
        public static string E() => ".";
        public static string e() => "e";
        // format with one argument (ServiceClient)
        public static string F() => "F {0}";
        public static string f() => "f";
        public static string G() => "G";
        public static string g() => "g";
        // the empty value: request payload, cleared text boxes (MailSettingsPanel), no remote address (MainForm.ConfigureFirewall)
        public static string H() => "";
        public static string h() => "h {0}";
        public static string I() => "I";
        public static string i() => "i {0}";
        // format with two arguments: message, result (ServiceClient.SyncFromRemote)
        public static string J() => "J {0} {1}";
        public static string j() => "j";
        public static string K() => "K {0}";
        public static string k() => "k";
        public static string L() => "L {0}";
        public static string l() => "l";
        public static string M() => "M {0}";
        // the web server service's name, the one ServiceClient.ServiceName holds (ServiceClient's ServiceController)
        public static string m() => Mail.Views.ServiceClient<B.SettingsStore>.ServiceName;
        public static string N() => "N";
        public static string n() => "n";
        public static string O() => "O";
        public static string o() => "o";
        public static string P() => "P";
        public static string p() => "p";
        public static string Q() => "Q";
        public static string q() => "q";
        public static string R() => "R";
        public static string r() => "r";
        public static string S() => "S {0}";
        public static string s() => "s";
        public static string T() => "T";
        public static string t() => "t";
        public static string U() => "U";
        public static string u() => "u";
        public static string V() => "V";
        public static string v() => "v";
        public static string W() => "W";
        public static string w() => "w {0}";
        public static string X() => "X";
        public static string x() => "x {0}";
        public static string Y() => "Y";
        public static string y() => "y";
        public static string Z() => "Z {0}";
        public static string z() => "z";
        public static string aA() => "aA";
        public static string aa() => "aa";
        // font family (FilterForm, MailSettingsPanel, FlexibleMessageBox.FONT in MainForm)
        public static string aB() => "Microsoft Sans Serif";
        public static string ab() => "ab";
        public static string aC() => "aC";
        public static string ac() => "ac";
        public static string aD() => "aD";
        public static string ad() => "ad";
        public static string aE() => "aE";
        public static string ae() => "ae";
        public static string aF() => "aF";
        public static string af() => "af";
        public static string aG() => "aG";
        public static string ag() => "ag";
        public static string Bj() => "Bj";
        public static string BK() => "BK";
        public static string Bk() => "Bk";
        public static string BL() => "BL";
        public static string Bl() => "Bl";
        public static string BM() => "BM";
        public static string Bm() => "Bm";
        public static string BN() => "BN";
        public static string Bn() => "Bn";
        // SMTP host of Exchange 365 (MailSettingsPanel.OnMsExchange365CheckedChanged)
        public static string BO() => "outlook.office365.com";
        // SMTP host of Office 365 (MailSettingsPanel.OnOffice365CheckedChanged)
        public static string Bo() => "smtp.office365.com";
        // SMTP host of the new Office 365 (MailSettingsPanel.OnOffice365NewCheckedChanged)
        public static string BP() => "smtp-mail.outlook.com";
        public static string Bp() => "Bp";
        public static string BQ() => "BQ";
        public static string Bq() => "Bq";
        public static string BR() => "BR";
        public static string Br() => "Br";
        public static string BS() => "BS";
        public static string Bs() => "Bs";
        public static string BT() => "BT";
        public static string Bt() => "Bt";
        public static string BU() => "BU";
        public static string Bu() => "Bu";
        public static string BV() => "BV";
        public static string Bv() => "Bv";
        public static string BW() => "BW";
        public static string Bw() => "Bw";
        public static string BX() => "BX";
        public static string Bx() => "Bx";
        public static string BY() => "BY";
        public static string By() => "By";
        public static string BZ() => "BZ";
        public static string Bz() => "Bz";
        public static string bA() => "bA";
        public static string ba() => "ba";
        public static string bB() => "bB";
        public static string bb() => "bb";
        public static string bC() => "bC";
        public static string bc() => "bc";
        public static string bD() => "bD";
        public static string bd() => "bd";
        public static string bE() => "bE";
        public static string be() => "be";
        public static string bF() => "bF";
        public static string bf() => "bf";
        public static string bG() => "bG";
        public static string bg() => "bg";
        public static string bH() => "bH";
        public static string bh() => "bh";
        public static string bI() => "bI";
        public static string bi() => "bi";
        public static string bJ() => "bJ";
        public static string bj() => "bj";
        public static string bK() => "bK";
        public static string bk() => "bk";
        public static string bL() => "bL";
        public static string bl() => "bl";
        public static string bR() => "bR";
        // culture names (MainForm.SetCulture): the Windows user language item (the default)
        public static string cH() => "en-US";
        // the Spanish item
        public static string ch() => "es-ES";
        // the Japanese item
        public static string cI() => "ja-JP";
        // the Chinese item
        public static string ci() => "zh-CN";
        public static string cJ() => "cJ";
        public static string cj() => "cj";
        // formats with one argument (MainForm)
        public static string cK() => "cK {0}";
        public static string ck() => "ck";
        public static string cL() => "cL {0}";
        public static string cl() => "cl";
        public static string cM() => "cM";
        public static string cm() => "cm";
        public static string cN() => "cN";
        public static string cn() => "cn";
        public static string cO() => "cO";
        public static string co() => "co";
        public static string cP() => "cP";
        public static string cp() => "cp {0}";
        public static string cQ() => "cQ";
        // format with two arguments: port, address (MainForm.ConfigureFirewall)
        public static string cq() => "cq {0} {1}";
        public static string cR() => "cR";
        public static string cr() => "cr";
        public static string cS() => "cS";
        public static string cs() => "cs";
        public static string cT() => "cT";
        public static string ct() => "ct";
        public static string cU() => "cU";
        public static string cu() => "cu";
        public static string cV() => "cV";
        public static string cv() => "cv";
        public static string cY() => "cY";
        public static string DI() => "DI";
    }
}
