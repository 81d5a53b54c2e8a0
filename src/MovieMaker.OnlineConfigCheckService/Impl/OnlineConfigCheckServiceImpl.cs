/*
 * Validates online config data parsed from JSON and reports a problem as a numeric code and
 * message, with code 0 meaning success. The version-list check first runs field checks over the
 * whole list. It then groups entries by type and sorts each group by version. Each group must have
 * distinct URLs, versions and supported app versions, and its supported app versions must never
 * decrease. The history overload repeats that check for each app version. The content check
 * compares the body's version, requires distinct sort orders, and confirms that each element id
 * referenced by leaf categories exists in the element list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using MovieMaker.OnlineConfigCheckService.DTO;
using Newtonsoft.Json;

namespace MovieMaker.OnlineConfigCheckService.Impl
{
    public class OnlineConfigCheckServiceImpl : IOnlineConfigCheckService
    {
        /// <summary>
        /// The whole-list checks run in a fixed order: null id 61, repeated id 62, empty version
        /// 81, empty URL 82, empty support apps 83, empty type 84. The first one that fails returns
        /// at once.
        /// </summary>
        public CheckResultDto CheckConfigVersion(string json, string currentVersion)
        {
            var checkResult = new CheckResultDto() { Code = 0 };
            var items = JsonConvert.DeserializeObject<IList<ConfigVersionDto>>(json);

            if (items.FirstOrDefault(item => item.Id == null) != null)
            {
                checkResult.Code = 61;
                checkResult.Message = "id is null";
                return checkResult;
            }
            // GroupBy keeps the order of first appearance, so for ids a, b, a the message is "id:a
            // is repeated".
            if (items.GroupBy(item => item.Id).Any(group => group.Count() > 1))
            {
                var id = items.GroupBy(item => item.Id)
                    .FirstOrDefault(s => s.Count() > 1)?.Key;
                checkResult.Code = 62;
                checkResult.Message = "id:" + id + " is repeated";
                return checkResult;
            }
            var versionIsEmpty = items.FirstOrDefault(item => string.IsNullOrEmpty(item.Version));
            if (versionIsEmpty != null)
            {
                checkResult.Code = 81;
                checkResult.Message = "id:" + versionIsEmpty.Id + " version is null or empty";
                return checkResult;
            }
            var urlIsEmpty = items.FirstOrDefault(item => string.IsNullOrEmpty(item.Url));
            if (urlIsEmpty != null)
            {
                checkResult.Code = 82;
                checkResult.Message = "id:" + urlIsEmpty.Id + " url is null or empty";
                return checkResult;
            }
            // Rejecting null or empty lists here lets the later Contains and foreach calls read
            // SupportApps without further checks.
            var supportAppsIsEmpty = items.FirstOrDefault(item => item.SupportApps == null || item.SupportApps.Count == 0);
            if (supportAppsIsEmpty != null)
            {
                checkResult.Code = 83;
                checkResult.Message = "id:" + supportAppsIsEmpty.Id + "  support apps is null or empty";
                return checkResult;
            }
            var typeIsEmpty = items.FirstOrDefault(item => string.IsNullOrEmpty(item.Type));
            if (typeIsEmpty != null)
            {
                checkResult.Code = 84;
                checkResult.Message = "id:" + typeIsEmpty.Id + " type is null or empty";
                return checkResult;
            }
            // All later rules apply within one type, so a URL or version repeated across two types
            // is not reported.
            var typeGroup = items.GroupBy(item => item.Type);
            foreach (var group in typeGroup)
            {
                // Versions are compared as System.Version, so "1.10" sorts after "1.2". A string
                // that does not parse as two to four numeric parts makes the constructor throw.
                var orderByItems = group.OrderBy(item => new Version(item.Version)).ToList();
                // 检查功能不可用
                if (orderByItems.Any(s => s.SupportApps.Contains(currentVersion)) == false)
                {
                    // This code does not return. The loop keeps going, and any later failing check
                    // replaces the code and message.
                    checkResult.Code = 9;
                    checkResult.Message = "type:" + group.Key + " version:" + currentVersion + " is not supported";
                }

                var versions = new List<string>();
                var urls = new List<string>();
                var supportVersions = new List<string>();
                // Every supported app version in the group is compared with the highest one seen
                // so far, starting from zero.
                Version lastMaxVersion = new Version("0.0.0.0");
                foreach (var config in orderByItems)
                {
                    if (urls.Contains(config.Url))
                    {
                        checkResult.Code = 1;
                        checkResult.Message = "id:" + config.Id + " url:" + config.Url + " is repeated";
                        return checkResult;
                    }
                    urls.Add(config.Url);

                    if (versions.Contains(config.Version))
                    {
                        checkResult.Code = 2;
                        checkResult.Message = "id:" + config.Id + " version:" + config.Version + " is repeated";
                        return checkResult;
                    }
                    versions.Add(config.Version);

                    // Supported versions are walked in ascending config-version order and then in
                    // list order. For example, if config 1.0 supports 2.0 and 2.1 and config 1.1
                    // supports 2.1, the result is code 3. If config 1.1 supports 1.9 instead, the
                    // result is code 5.
                    foreach (var supportVersion in config.SupportApps)
                    {
                        if (supportVersions.Contains(supportVersion))
                        {
                            checkResult.Code = 3;
                            checkResult.Message = "id:" + config.Id + " supported supported:" + supportVersion + " is repeated";
                            return checkResult;
                        }
                        supportVersions.Add(supportVersion);

                        var currentMaxVersion = new Version(supportVersion);
                        if (lastMaxVersion <= currentMaxVersion)
                        {
                            lastMaxVersion = currentMaxVersion;
                        }
                        else
                        {
                            checkResult.Code = 5;
                            checkResult.Message = "id:" + config.Id + " supported supported:" + supportVersion + " smaller support than earlier versions";
                            return checkResult;
                        }
                    }
                }
            }

            return checkResult;
        }

        /// <summary>
        /// Sends a request to the URI and returns true only for a 200 response. Any exception,
        /// including the one GetResponse throws on an error status, yields false.
        /// </summary>
        private bool CheckWebFileExisted(string uri)
        {
            try
            {
                var request = HttpWebRequest.CreateHttp(uri);
                var response = (HttpWebResponse)request.GetResponse();
                return response.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Checks the list once per history version and returns the first failing result. Otherwise
        /// it returns the result for the last version, or null when the list is empty.
        /// </summary>
        public CheckResultDto CheckConfigVersion(string json, IList<string> historyVersions)
        {
            CheckResultDto checkResult = null;
            foreach (var itemVersion in historyVersions)
            {
                checkResult = CheckConfigVersion(json, itemVersion);
                if (checkResult.IsSuccess == false) {
                    return checkResult;
                }
            }
            return checkResult;
        }

        /// <summary>
        /// The uri is used only in messages. An exact, case-sensitive version mismatch returns code
        /// 1 at once. The sort-order checks look only at top-level categories and at all elements.
        /// </summary>
        public CheckResultDto CheckConfigContent(string uri, string json, string configVersion)
        {
            var checkResult = new CheckResultDto() { Code = 0 };
            var configContent = JsonConvert.DeserializeObject<ConfigContentDto>(json);
            if (configContent.Version != configVersion)
            {
                checkResult.Code = 1;
                checkResult.Message = "config uri:" + uri+ " version：" + configContent.Version + " is different from config version:" + configVersion;
                return checkResult;
            }

            if (configContent.Categories.GroupBy(item => item.SortOrder).Any(group => group.Count() > 1))
            {
                checkResult.Code = 21;
                checkResult.Message = "config uri:" + uri + " Category sort order is repeated";
                return checkResult;
            }
            if (configContent.Elements.GroupBy(item => item.SortOrder).Any(group => group.Count() > 1))
            {
                checkResult.Code = 22;
                checkResult.Message = "config uri:" + uri + " element sort order is repeated";
                return checkResult;
            }

            // The ids come from a depth-first walk of the tree, with duplicates dropped.
            var elementIds = GetAllElementIds(configContent);
            foreach (var elementId in elementIds)
            {
                // When Elements is empty, All returns true, so every referenced id counts as
                // missing. Code 3 does not return, so the message names the last missing id.
                if (configContent.Elements.All(s => s.Id != elementId))
                {
                    checkResult.Code = 3;
                    checkResult.Message = "config uri:" + uri + " category element id:" + elementId + " is not existed in config.";
                }
            }

            return checkResult;
        }

        /// <summary>
        /// Starts the recursive walk from each top-level category and shares one list for the
        /// results.
        /// </summary>
        private IList<string> GetAllElementIds(ConfigContentDto configContent)
        {
            var elementIds = new List<string>();
            foreach (var category in configContent.Categories)
            {
                GetAllElementIds(category, elementIds);
            }

            return elementIds;
        }

        /// <summary>
        /// A node with children only passes the walk on to them. Only a node without children adds
        /// its own ids, and it skips any id already in the list.
        /// </summary>
        private void GetAllElementIds(ElementCategoryDto elementCategory, List<string> elementIds)
        {
            if (elementCategory.Children != null && elementCategory.Children.Count > 0)
            {
                foreach (var child in elementCategory.Children)
                {
                    GetAllElementIds(child, elementIds);
                }
            }
            else if (elementCategory.ElementIds != null && elementCategory.ElementIds.Count > 0)
            {
                foreach (var elementId in elementCategory.ElementIds)
                {
                    if (!elementIds.Contains(elementId))
                    {
                        elementIds.Add(elementId);
                    }
                }
            }
        }
    }
}
