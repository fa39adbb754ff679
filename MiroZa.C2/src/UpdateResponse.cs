/*
 * Holds the pending body stream of an update package for UpdateDownloader.
 */
using System.IO;
using System.Threading.Tasks;

namespace MiroZa.C2
{
    public class UpdateResponse
    {
        public Task<Stream> FileStream { get; set; }
    }

}
