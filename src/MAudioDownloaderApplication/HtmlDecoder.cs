using System.Net;

namespace MAudioDownloaderApplication
{
    /// <summary>
    /// Декодирование HTML-сущностей (&amp;amp; и т.п.)
    /// </summary>
    static class HtmlDecoder
    {
        public static string HtmlDecode(string value)
        {
            return WebUtility.HtmlDecode(value);
        }
    }
}
