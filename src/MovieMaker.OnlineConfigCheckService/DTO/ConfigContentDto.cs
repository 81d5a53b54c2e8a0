/*
 * Maps a configuration body read from JSON. It holds an identifier, a version, preview icons, a
 * tree of categories and a flat list of elements. Any extra fields go into an untyped dictionary.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MovieMaker.OnlineConfigCheckService.DTO
{
    [Serializable]
    public class ConfigContentDto
    {
        [JsonProperty("ID")]
        public Guid Id { get; private set; }
        /// <summary>
        /// Json.NET can fill this private setter because of the attribute. The content check
        /// compares this value with the expected config version as plain strings.
        /// </summary>
        [JsonProperty("Version")]
        public string Version { get; private set; }
        [JsonProperty("Preview_Icons")]
        public string PreviewIcons { get; set; }

        [JsonProperty("Categories")]
        public List<ElementCategoryDto> Categories { get; set; }
        [JsonProperty("Elements")]
        public List<ElementConfigDto> Elements { get; set; }

        [JsonProperty("Extra")]
        public Dictionary<string, object> Extra { get; set; }
    }
}
