/*
 * Maps one node of the category tree in a config body. Each node has titles keyed by string, a
 * sort order, nested child categories and the ids of the elements it lists.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MovieMaker.OnlineConfigCheckService.DTO
{
    public class ElementCategoryDto
    {
        [JsonProperty("Titles")]
        public Dictionary<string, string> Titles { get; set; }
        [JsonProperty("Default")]
        public bool Default { get; set; }
        /// <summary>
        /// Sort orders must be distinct only among top-level categories, or the content check
        /// returns code 21.
        /// </summary>
        [JsonProperty("SortOrder")]
        public int SortOrder { get; set; }
        [JsonProperty("Icon")]
        public string Icon { get; set; }

        /// <summary>
        /// When Children is non-empty, the element-id collection descends into the children and
        /// ignores this node's own ElementIds.
        /// </summary>
        [JsonProperty("Children")]
        public List<ElementCategoryDto> Children { get; set; }
        [JsonProperty("Elements")]
        public List<string> ElementIds { get; set; }
        [JsonProperty("IsNew")]
        public bool IsNew { get; set; }
    }
}
