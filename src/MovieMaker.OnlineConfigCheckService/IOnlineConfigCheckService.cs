/*
 * Declares the checks for online config data. A version list can be validated against one app
 * version or a series of them, and a config body can be validated against its expected version.
 */
using System.Collections.Generic;
using MovieMaker.OnlineConfigCheckService.DTO;

namespace MovieMaker.OnlineConfigCheckService
{
    public interface IOnlineConfigCheckService
    {
        CheckResultDto CheckConfigVersion(string json, string currentVersion);
        CheckResultDto CheckConfigVersion(string json, IList<string> historyVersions);
        CheckResultDto CheckConfigContent(string uri, string json, string configVersion);
    }
}
