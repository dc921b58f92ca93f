namespace PriroNia
{
    /// <summary>
    /// The welcome page for the ThinkPad SMB channel; it shows the standard page.
    /// </summary>
    public class ThinkPadMain : MainWindow
    {
    }
}
