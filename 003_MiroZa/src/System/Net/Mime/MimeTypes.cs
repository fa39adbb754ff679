namespace System.Net.Mime
{
    /// <summary>
    /// Media type strings for the content type and Accept values used in this library.
    /// </summary>
    public static class MimeTypes
    {
        public static class Application
        {
            public const string Octet = "application/octet-stream";
            public const string Json = "application/json";
            public const string Pdf = "application/pdf";
            public const string Rtf = "application/rtf";
            public const string Soap = "application/soap";
            /// <summary>
            /// This has no "application/" prefix, because HttpRequest compares the content type
            /// against this exact string to choose form encoding.
            /// </summary>
            public const string XWwwFormUrlEncoded = "x-www-form-urlencoded";
            public const string Xml = "application/xml";
            public const string Zip = "application/zip";
        }

        public static class Image
        {
            public const string Bmp = "image/bmp";
            public const string Gif = "image/gif";
            public const string Png = "image/png";
            public const string Jpeg = "image/jpeg";
            public const string Svg = "image/svg";
            public const string Tiff = "image/tiff";
        }

        public static class Multipart
        {
            public const string FormData = "multipart/form-data";
        }

        public static class Text
        {
            public const string Csv = "text/csv";
            public const string CsvSchema = "text/csv-schema";
            public const string Html = "text/html";
            /// <summary>
            /// Plain holds the same value as Html, so the two cannot be told apart.
            /// </summary>
            public const string Plain = "text/html";
            public const string RichText = "text/richtext";
            public const string Xml = "text/xml";
        }
    }
}
