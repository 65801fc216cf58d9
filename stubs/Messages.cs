// Stand-in for the hidden-string table of the booking service (App.Booking.Messages).
// Each accessor returns its own name as an opaque token; formats keep the placeholders their
// callers pass arguments for, and the few values whose shape a caller needs say which caller.
namespace App.Booking
{
    public static class Messages
    {
        public static string A() => "A";
        public static string a() => "a";
        public static string B() => "B";
        public static string b() => "b";
        // Net2 user field names (UserService.SetSyncTag, the marker field)
        public static string C() => "Field1_100";
        public static string c() => "Field2_100";
        // also the default marker field
        public static string D() => "Field10_50";
        public static string d() => "Field11_50";
        public static string E() => "Field12_50";
        public static string e() => "Field14_50";
        public static string F() => "Field3_50";
        public static string f() => "Field4_50";
        public static string G() => "Field5_50";
        public static string g() => "Field6_50";
        public static string H() => "Field7_50";
        public static string h() => "Field8_50";
        public static string I() => "Field9_50";
        public static string i() => "i";
        // user query "field=tag" that BookingServer.F(string) reads (UserService.LoadBookingUsers)
        public static string J() => "";
        public static string j() => "=";
        public static string K() => "";
        public static string k() => "k {0}";
        public static string L() => "L {0} {1} {2}";
        public static string l() => "l";
        public static string M() => "M";
        // DAO query texts: the value itself, which BookingServer.b<T> reads back (UserService)
        public static string m() => "{0}";
        // separator ReadRule splits on (BookingSettings.ReadRule), also the SQL IN-list
        public static string N() => ",";
        public static string n() => "n";
        public static string O() => "{0}";
        public static string o() => "o {0}";
        public static string P() => "{0}";
        public static string p() => "p {0}";
        public static string Q() => "{0}";
        public static string q() => "q";
        // mail date format (UserMailer)
        public static string R() => "d";
        // booking time format that DateRange.ParseDate reads back
        public static string r() => "yyyy-MM-dd HH:mm";
        public static string S() => "S {0} {1} {2}";
        public static string s() => "s {0} {1} {2}";
        public static string T() => "T {0} {1}";
        // mail recipient "name <address>" (UserMailer.SendAccessEmail)
        public static string t() => "{0} <{1}>";
        // separator of first name and surname in the recipient
        public static string U() => " ";
        // template placeholders in notification_template.txt/.html (UserMailer)
        public static string u() => "{u}";
        public static string V() => "{V}";
        public static string v() => "{v}";
        public static string W() => "{W}";
        public static string w() => "{w}";
        public static string X() => "X";
        public static string x() => "x";
        public static string Y() => "Y";
        // memo entry separator (AccessScheduleParser); never inside an entry
        public static string y() => "\n";
        public static string Z() => "{Z}";
        public static string z() => "z";
        // the empty value: cleared memo and PIN, no test address, no secret
        public static string aA() => "";
        // HTML booking list (UserMailer.BuildHtmlBody)
        public static string aa() => "<ul>";
        public static string aB() => "<li>";
        public static string ab() => "ab";
        public static string aC() => "aC";
        public static string ac() => "</li>";
        public static string aD() => "</ul>";
        // temporary QR image file name (UserMailer.CreateBarcodeFile)
        public static string ad() => "{0}_{1}.png";
        public static string aE() => "aE";
        public static string ae() => "ae {0}";
        public static string aF() => "aF";
        public static string af() => "af";
        public static string aG() => "aG";
        public static string ag() => "ag";
        public static string aH() => "aH";
        public static string ah() => "ah";
        public static string aI() => "aI";
        public static string ai() => "ai";
        public static string aJ() => "aJ";
        public static string aj() => "aj {0} {1} {2}";
        public static string aK() => "aK";
        public static string ak() => "ak {0} {1}";
        public static string aL() => "aL {0} {1}";
        public static string al() => "al";
        public static string aM() => "aM";
        public static string am() => "am";
        public static string aN() => "aN";
        public static string an() => "an {0} {1}";
        public static string aO() => "aO";
        public static string ao() => "ao {0} {1}";
        public static string aP() => "aP {0} {1}";
        public static string ap() => "ap";
        public static string aQ() => "aQ";
        public static string aq() => "aq {0} {1}";
        public static string aR() => "aR";
        public static string ar() => "ar";
        public static string aS() => "aS";
        public static string @as() => "as {0}";
        public static string aT() => "aT";
        public static string at() => "at";
        public static string aU() => "aU";
        public static string au() => "au";
        public static string aV() => "aV";
        public static string av() => "av";
        public static string aW() => "aW";
        public static string aw() => "aw";
        public static string aX() => "aX";
        public static string ax() => "ax";
        public static string aY() => "aY {0}";
        public static string ay() => "ay";
        public static string aZ() => "aZ";
        public static string az() => "az";
        public static string BA() => "BA {0}";
        public static string Ba() => "Ba";
        public static string BB() => "BB {0}";
        public static string Bb() => "Bb {0}";
        public static string BC() => "BC";
        public static string Bc() => "Bc {0}";
        public static string BD() => "BD {0}";
        public static string Bd() => "Bd";
        public static string BE() => "BE {0} {1}";
        public static string Be() => "Be";
        public static string BF() => "BF {0}";
        public static string Bf() => "Bf {0}";
        public static string BG() => "BG {0}";
        public static string Bg() => "Bg {0} {1}";
        public static string BH() => "BH {0}";
        public static string Bh() => "Bh {0}";
        public static string BI() => "BI {0}";
        public static string Bi() => "Bi {0}";
        public static string BJ() => "BJ {0}";
        public static string Bj() => "Bj {0}";
        public static string BK() => "BK {0}";
        public static string Bk() => "Bk {0}";
        public static string BL() => "BL {0}";
        public static string Bl() => "Bl {0}";
        public static string BM() => "BM {0}";
        public static string Bm() => "Bm {0}";
        public static string BN() => "BN";
        public static string Bn() => "Bn";
        public static string BO() => "BO";
        public static string Bo() => "Bo";
        public static string BP() => "BP";
        public static string Bp() => "Bp";
        public static string BQ() => "BQ";
        public static string Bq() => "Bq";
        public static string BR() => "BR {0}";
        // next-fetch time format (AccessSyncLogic)
        public static string Br() => "G";
        public static string BS() => "BS {0} {1}";
        public static string Bs() => "Bs";
        public static string BT() => "BT {0} {1}";
        public static string Bt() => "Bt";
        public static string BU() => "BU {0} {1}";
        public static string Bu() => "Bu {0}";
        public static string BV() => "BV";
        public static string Bv() => "Bv {0} {1}";
        public static string BW() => "BW {0} {1}";
        public static string Bw() => "Bw {0} {1}";
        public static string BX() => "BX {0}";
        public static string Bx() => "Bx";
        public static string BY() => "BY";
        public static string By() => "By";
        public static string BZ() => "BZ";
        // indexed settings key: prefix then index (BookingSettings)
        public static string Bz() => "{0}{1}";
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
        // default sender, a parseable address (BookingSettings.NotificationSender)
        public static string bH() => "bH@localhost";
        public static string bh() => "bh";
        public static string bI() => "bI";
        public static string bi() => "bi";
        // default template files shipped next to the service (BookingSettings)
        public static string bJ() => "notification_template.txt";
        public static string bj() => "bj";
        public static string bK() => "notification_template.html";
        public static string bk() => "bk";
        public static string bL() => "bL";
        public static string bl() => "bl";
        public static string bM() => "bM";
        public static string bm() => "bm";
        public static string bN() => "bN";
        public static string bn() => "bn";
        public static string bO() => "bO";
        public static string bo() => "bo";
        public static string bP() => "bP";
        public static string bp() => "bp";
        public static string bQ() => "bQ";
        public static string bq() => "bq";
        public static string bR() => "bR";
        public static string br() => "br";
        public static string bS() => "bS";
        public static string bs() => "bs";
        public static string bT() => "bT";
        public static string bt() => "bt";
        public static string bU() => "bU {0}";
        public static string bu() => "bu {0} {1} {2}";
        public static string bV() => "bV";
        public static string bv() => "bv";
        public static string bW() => "bW";
        public static string bw() => "bw";
        // group 1 is the address in an iCal ORGANIZER/ATTENDEE value
        public static string bX() => "mailto:(.+)";
        public static string bx() => "bx {0}";
        public static string bY() => "bY";
        public static string by() => "by {0} {1}";
        public static string bZ() => "bZ {0}";
        public static string bz() => "bz {0}";
        public static string CA() => "CA {0} {1}";
        public static string Ca() => "Ca";
        // group 1 is the whole Graph address (AzureCalendarSource)
        public static string CB() => "(.+)";
        public static string Cb() => "Cb {0}";
        public static string CC() => "CC {0} {1}";
        public static string Cc() => "Cc {0} {1}";
        public static string CD() => "CD {0} {1}";
        public static string Cd() => "Cd {0} {1}";
        public static string CE() => "CE {0} {1}";
        public static string Ce() => "Ce";
        public static string CF() => "CF {0} {1} {2}";
        public static string Cf() => "Cf {0} {1}";
        public static string CG() => "CG {0} {1}";
        // Graph attendee type of a room (AzureCalendarSource)
        public static string Cg() => "resource";
        public static string CH() => "CH";
        public static string Ch() => "Ch";
        public static string CI() => "CI {0}";
        public static string Ci() => "Ci {0}";
        public static string CJ() => "CJ {0}";
        public static string Cj() => "Cj {0}";
        public static string CK() => "CK {0}";
        public static string Ck() => "Ck {0}";
        public static string CL() => "CL {0}";
        public static string Cl() => "Cl {0}";
        public static string CM() => "CM {0}";
        public static string Cm() => "Cm {0}";
        public static string CN() => "CN";
        public static string Cn() => "Cn {0} {1}";
        public static string CO() => "CO {0}";
        public static string Co() => "Co {0}";
    }
}
