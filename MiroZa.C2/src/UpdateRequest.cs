/*
 * Body for C2Client.Update: the versions go in the JSON, while software and build only shape the
 * request path.
 */
using Newtonsoft.Json;

namespace MiroZa.C2
{
    public class UpdateRequest
    {
        private string _targetVersion;
        /// <summary>
        /// An empty target becomes null, so "" and null produce the same request.
        /// </summary>
        public string targetVersion { get { return _targetVersion; } set { _targetVersion = value == "" ? null : value; } }
        public string userVersion { get; set; }

        [JsonIgnore]
        public string software { get; set; }
        [JsonIgnore]
        public string build { get; set; }

        /// <summary>
        /// The three-part tuple leaves build null, so Update's path gets no build segment.
        /// </summary>
        public static implicit operator UpdateRequest((string targetVersion, string userVersion, string software) tuple) => new UpdateRequest() { targetVersion = tuple.targetVersion, userVersion = tuple.userVersion, software = tuple.software };
        public static implicit operator UpdateRequest((string targetVersion, string userVersion, string software, string build) tuple) => new UpdateRequest() { targetVersion = tuple.targetVersion, userVersion = tuple.userVersion, software = tuple.software, build = tuple.build };
    }

}
