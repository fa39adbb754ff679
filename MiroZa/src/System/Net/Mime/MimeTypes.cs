/*
 * Groups media type strings as constants by top-level type. HttpRequest matches its ContentType
 * against these literal values with exact, case-sensitive equality, so "Application/JSON" falls
 * through to ToString serialization. HttpResponse only checks for "json" or "xml" within the
 * response's type.
 */
namespace System.Net.Mime
{
    public static class MimeTypes
    {
        public static class Application
        {
            /// <summary>
            /// A request using this type needs at least one file, and two or more turn it into
            /// multipart/form-data. A response with this type makes Send return an
            /// HttpFileResponse.
            /// </summary>
            public const string Octet = "application/octet-stream";
            public const string Json = "application/json";
            public const string Pdf = "application/pdf";
            public const string Rtf = "application/rtf";
            public const string Soap = "application/soap";
            /// <summary>
            /// HttpRequest also takes the bare "x-www-form-urlencoded" to choose form encoding.
            /// </summary>
            public const string XWwwFormUrlEncoded = "application/x-www-form-urlencoded";
            public const string Xml = "application/xml";
            public const string Zip = "application/zip";
        }

        public static class Image
        {
            public const string Bmp = "image/bmp";
            public const string Gif = "image/gif";
            public const string Png = "image/png";
            public const string Jpeg = "image/jpeg";
            public const string Svg = "image/svg+xml";
            public const string Tiff = "image/tiff";
        }

        public static class Multipart
        {
            public const string FormData = "multipart/form-data";
        }

        public static class Text
        {
            /// <summary>
            /// Non-string content of this type is sent as its ToString result.
            /// </summary>
            public const string Csv = "text/csv";
            public const string CsvSchema = "text/csv-schema";
            public const string Html = "text/html";
            public const string Plain = "text/plain";
            public const string RichText = "text/richtext";
            /// <summary>
            /// Serialized with XmlSerializer, the same as Application.Xml.
            /// </summary>
            public const string Xml = "text/xml";
        }
    }
}
