/*
 * Reads a config JSON file, runs one service check on it and prints the result's code and message;
 * one app version uses the single-version overload, several use the list overload.
 */
using System;
using System.IO;
using System.Linq;
using MovieMaker.OnlineConfigCheckService;
using MovieMaker.OnlineConfigCheckService.DTO;
using MovieMaker.OnlineConfigCheckService.Impl;

IOnlineConfigCheckService service = new OnlineConfigCheckServiceImpl();
CheckResultDto result;
if (args.Length >= 3 && args[0] == "version")
{
    var json = File.ReadAllText(args[1]);
    result = args.Length == 3
        ? service.CheckConfigVersion(json, args[2])
        : service.CheckConfigVersion(json, args.Skip(2).ToList());
}
else if (args.Length == 3 && args[0] == "content")
{
    result = service.CheckConfigContent(args[1], File.ReadAllText(args[1]), args[2]);
}
else
{
    Console.Error.WriteLine("usage: version FILE APPVERSION... | content FILE CONFIGVERSION");
    return 1;
}

Console.WriteLine("Code: " + result.Code);
Console.WriteLine("Message: " + result.Message);
// Returns 0 even when the printed code reports a failed check; only bad usage returns 1.
return 0;
