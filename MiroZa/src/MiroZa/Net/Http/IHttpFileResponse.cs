using System.IO;
using System.Threading.Tasks;

namespace MiroZa.Net.Http
{
    /// <summary>
    /// A response whose body is exposed as a stream rather than a string.
    /// </summary>
    public interface IHttpFileResponse : IHttpResponse
    {
        /// <summary>
        /// Gets or sets the resulting file as <see cref="Task{Stream}"/>.
        /// </summary>
        Task<Stream> FileStream { get; set; }
    }
}
