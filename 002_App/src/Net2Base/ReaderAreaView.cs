namespace Net2Base.DAO
{
    /// <summary>
    /// One area of an access level, open during a timezone.
    /// </summary>
    public class ReaderAreaView
    {
        public int AreaId { get; set; }

        public string ReaderAreaName { get; set; }

        public int TimezoneId { get; set; }
    }
}
