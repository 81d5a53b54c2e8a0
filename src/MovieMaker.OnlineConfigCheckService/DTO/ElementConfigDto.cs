/*
 * Maps one element entry of a config body. It carries titles, an id, an enable flag and a sort
 * order. It also holds the URLs and MD5 of the downloadable file, a local file name, a new flag
 * and extra data.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MovieMaker.OnlineConfigCheckService.DTO
{
    public class ElementConfigDto
    {
        [JsonProperty("Titles")]
        public Dictionary<string, string> Titles { get; set; }
        /// <summary>
        /// Category element ids are matched against this value. Only deserialization can set it.
        /// </summary>
        [JsonProperty("ID")]
        public string Id { get; private set; }
        [JsonProperty("Enable")]
        public bool Enable { get; set; }
        /// <summary>
        /// Every element in a config body needs its own sort order; two elements that share a value
        /// make the content check return code 22.
        /// </summary>
        [JsonProperty("SortOrder")]
        public int SortOrder { get; set; }
        [JsonProperty("File_Url")]
        public string FileUrl { get; set; }
        [JsonProperty("File_MD5")]
        public string FileMd5 { get; set; }
        [JsonProperty("Local_File")]
        public string LocalFile { get; set; }
        [JsonProperty("Preview_Url")]
        public string PreviewUrl { get; set; }

        [JsonProperty("IsNewElement")]
        public bool IsNewElement { get; set; }

        [JsonProperty("Extra")]
        public Dictionary<string, object> Extra { get; set; } 
    }
}
