/*
 * Maps one entry of a version-list JSON array. The entry gives an id, a version string, the config
 * file URL, a type, and the app versions that can use it.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MovieMaker.OnlineConfigCheckService.DTO
{
    [Serializable]
    public class ConfigVersionDto
    {
        [JsonProperty("ID")]
        public string Id { get; private set; }
        [JsonProperty("Version")]
        public string Version { get; private set; }
        [JsonProperty("Url")]
        public string Url { get; private set; }
        [JsonProperty("Type")]
        public string Type { get; private set; }
        /// <summary>
        /// The key must match the JSON text exactly, or SupportApps stays null and the version
        /// check fails with code 83.
        /// </summary>
        [JsonProperty("Suport_Apps")]
        public IList<string> SupportApps { get; set; }
    }
}
