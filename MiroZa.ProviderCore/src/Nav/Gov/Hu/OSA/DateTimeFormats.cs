namespace Nav.Gov.Hu.OSA {
    
    /// <summary>
    /// Helper class containing DateTime formats used by NAV interface.
    /// </summary>
    internal static class DateTimeFormats {
        public static string LongTimeFormat {
            get {
                // 'Z' is not a format specifier, so it is output as literal text. The value is not
                // converted to UTC.
                return "yyyy-MM-ddTHH:mm:ss.fffZ";
            }
        }
        public static string ShortFormat {
            get {
                return "yyyy-MM-dd";
            }
        }
        /// <summary>
        /// Matches the 14-char compact timestamp used in request signatures.
        /// </summary>
        public static string SimplifiedLongTimeFormat = "yyyyMMddHHmmss"; 
    }
}
