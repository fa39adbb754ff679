namespace Nav.Gov.Hu.OSA {
    using System.IO;
    using System.Text;
    
    /// <summary>
    /// A StringWriter that reports UTF-8, so the XML declaration says utf-8 instead of utf-16.
    /// </summary>
    public class StringWriterWithEncoding : StringWriter {
        public override Encoding Encoding => Encoding.UTF8;
    }
}
