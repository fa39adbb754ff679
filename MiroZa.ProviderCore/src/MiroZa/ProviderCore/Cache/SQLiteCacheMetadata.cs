/*
 * Keeps the last sync time in a JSON file. Load creates the folder and file when needed or reads
 * them back. Every set of LastSyncAt rewrites the file at once, and the finalizer writes it once
 * more.
 */
using System;
using System.IO;
using Newtonsoft.Json;

namespace MiroZa.ProviderCore.Cache
{
    public class SQLiteCacheMetadata : ICacheMetadata
    {
        private DateTime lastSyncAt;

        /// <summary>
        /// Not written to the JSON, so Load sets it again after reading the file.
        /// </summary>
        [JsonIgnore]
        public string CacheMetaFile { get; private set; }

        public DateTime LastSyncAt
        {
            get { return lastSyncAt; }
            set
            {
                lastSyncAt = value;
                Save();
            }
        }

        public static SQLiteCacheMetadata Load(string cacheMetaFile)
        {
            if (!Directory.Exists(Path.GetDirectoryName(cacheMetaFile)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(cacheMetaFile));
            }

            // A missing or empty file starts with a fixed first sync time and is written at once.
            if (!File.Exists(cacheMetaFile) || string.IsNullOrWhiteSpace(File.ReadAllText(cacheMetaFile)))
            {
                File.Create(cacheMetaFile).Close();
                var meta = new SQLiteCacheMetadata(new DateTime(2020, 01, 31), cacheMetaFile);
                meta.Save();
                return meta;
            }

            var result = JsonConvert.DeserializeObject<SQLiteCacheMetadata>(File.ReadAllText(cacheMetaFile));

            // Json.NET finds no cacheMetaFile in the text and passes null to the constructor, so
            // the path is restored here.
            result.CacheMetaFile = cacheMetaFile;

            return result;
        }

        /// <summary>
        /// Json.NET matches the lastSyncAt parameter to the LastSyncAt property by name, ignoring
        /// case.
        /// </summary>
        [JsonConstructor]
        public SQLiteCacheMetadata(DateTime lastSyncAt, string cacheMetaFile)
        {
            this.lastSyncAt = lastSyncAt;
            CacheMetaFile = cacheMetaFile;
        }

        private void Save()
        {
            var data = JsonConvert.SerializeObject(this);

            File.WriteAllText(CacheMetaFile, data);
        }

        ~SQLiteCacheMetadata()
        {
            Save();
        }
    }
}
