namespace PriroNia.Data
{
    /// <summary>
    /// One privilege entry of the cloud config: the text shown under it and the URLs of its icon
    /// and of its picture.
    /// </summary>
    public class privigeInfo
    {
        public string des;
        public string icon;
        public string pic;

        public string getshortPicName()
        {
            return pic.Substring(pic.LastIndexOf('/') + 1);
        }
    }
}
