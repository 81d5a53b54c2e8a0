/*
 * Tests the config check service through its interface: version-list checks against one or more
 * app versions, and content checks against an expected config version. Passing cases expect code
 * 0. Each failing case breaks one rule and expects a specific code plus a fragment of the message.
 * Assert.Contains matches the fragment, so the wording around it may vary.
 */
using System.Collections.Generic;
using MovieMaker.OnlineConfigCheckService.Impl;
using Xunit;

namespace MovieMaker.OnlineConfigCheckService.Tests
{
    public class OnlineConfigCheckServiceTests
    {
        // Json.NET reads single-quoted strings, which keeps the JSON below readable.
        private const string Versions = "["
            + "{'ID':'e1','Version':'1.0','Url':'http://cfg/e1.json','Type':'Effects','Suport_Apps':['1.0','1.1']},"
            + "{'ID':'e2','Version':'1.1','Url':'http://cfg/e2.json','Type':'Effects','Suport_Apps':['1.2']},"
            + "{'ID':'m1','Version':'1.0','Url':'http://cfg/m1.json','Type':'Music','Suport_Apps':['1.0','1.1','1.2']}]";

        /// <summary>
        /// Valid content: sort orders are distinct within each level, and every referenced element
        /// ID, including b in the nested child category, appears in Elements.
        /// </summary>
        private const string Content = "{'ID':'0f8fad5b-d9cb-469f-a165-70867728950e','Version':'1.0',"
            + "'Categories':[{'SortOrder':1,'Elements':['a']},{'SortOrder':2,'Children':[{'SortOrder':1,'Elements':['b']}]}],"
            + "'Elements':[{'ID':'a','SortOrder':1},{'ID':'b','SortOrder':2}]}";

        private readonly IOnlineConfigCheckService service = new OnlineConfigCheckServiceImpl();

        [Fact]
        public void VersionListServingTheAppVersionPasses()
        {
            // At version 1.1, Effects is served by e1 and Music by m1, so each type has an entry
            // listing it.
            var result = service.CheckConfigVersion(Versions, "1.1");

            Assert.Equal(0, result.Code);
            Assert.True(result.IsSuccess);
        }

        [Fact]
        public void HistoryVersionsReturnTheFirstFailure()
        {
            Assert.Equal(0, service.CheckConfigVersion(Versions, new List<string> { "1.0", "1.1", "1.2" }).Code);

            // Neither 2.0 nor 3.0 appears in any Suport_Apps, yet only 2.0 is expected in the
            // message, since the first failing app version is reported.
            var result = service.CheckConfigVersion(Versions, new List<string> { "1.0", "2.0", "3.0" });

            Assert.Equal(9, result.Code);
            Assert.Contains("version:2.0 ", result.Message);
        }

        [Fact]
        public void ContentWithNestedCategoryPasses()
        {
            var result = service.CheckConfigContent("http://cfg/e1.json", Content, "1.0");

            Assert.Equal(0, result.Code);
        }

        /// <summary>
        /// Each row breaks one rule under app version 1.0: missing ID gives 61, repeated ID 62,
        /// empty Version 81, no Url 82, empty Suport_Apps 83, no Type 84, and type U having no
        /// entry for 1.0 gives 9.
        /// </summary>
        [Theory]
        [InlineData("[{'Version':'1.0','Url':'u1','Type':'T','Suport_Apps':['1.0']}]", 61, "id is null")]
        [InlineData("[{'ID':'x','Version':'1.0','Url':'u1','Type':'T','Suport_Apps':['1.0']},"
            + "{'ID':'x','Version':'1.1','Url':'u2','Type':'T','Suport_Apps':['1.1']}]", 62, "id:x ")]
        [InlineData("[{'ID':'x','Version':'','Url':'u1','Type':'T','Suport_Apps':['1.0']}]", 81, "id:x ")]
        [InlineData("[{'ID':'x','Version':'1.0','Type':'T','Suport_Apps':['1.0']}]", 82, "id:x ")]
        [InlineData("[{'ID':'x','Version':'1.0','Url':'u1','Type':'T','Suport_Apps':[]}]", 83, "id:x ")]
        [InlineData("[{'ID':'x','Version':'1.0','Url':'u1','Suport_Apps':['1.0']}]", 84, "id:x ")]
        [InlineData("[{'ID':'x','Version':'1.0','Url':'u1','Type':'T','Suport_Apps':['1.0']},"
            + "{'ID':'y','Version':'1.0','Url':'u1','Type':'U','Suport_Apps':['0.9']}]", 9, "type:U ")]
        [InlineData("[{'ID':'x','Version':'1.0','Url':'u1','Type':'T','Suport_Apps':['1.0']},"
            + "{'ID':'y','Version':'1.1','Url':'u1','Type':'T','Suport_Apps':['1.1']}]", 1, "id:y url:u1 ")]
        [InlineData("[{'ID':'x','Version':'1.0','Url':'u1','Type':'T','Suport_Apps':['1.0']},"
            + "{'ID':'y','Version':'1.0','Url':'u2','Type':'T','Suport_Apps':['1.1']}]", 2, "id:y version:1.0 ")]
        [InlineData("[{'ID':'x','Version':'1.0','Url':'u1','Type':'T','Suport_Apps':['1.0']},"
            + "{'ID':'y','Version':'1.1','Url':'u2','Type':'T','Suport_Apps':['1.0']}]", 3, "id:y ")]
        [InlineData("[{'ID':'x','Version':'1.0','Url':'u1','Type':'T','Suport_Apps':['1.0']},"
            + "{'ID':'y','Version':'1.1','Url':'u2','Type':'T','Suport_Apps':['0.9']}]", 5, "id:y ")]
        public void VersionListRuleBrokenGivesItsCode(string json, int code, string message)
        {
            // In the last four rows both entries share type T. Reusing Url u1 gives 1, and reusing
            // Version 1.0 gives 2. Two entries both listing app 1.0 give 3, and y at 1.1 listing
            // only 0.9 gives 5.
            var result = service.CheckConfigVersion(json, "1.0");

            Assert.Equal(code, result.Code);
            Assert.Contains(message, result.Message);
        }

        /// <summary>
        /// Version 2.0 against expected 1.0 gives 1, two categories with SortOrder 1 give 21, and
        /// two elements with SortOrder 1 give 22. Element c, referenced only in a child category
        /// and absent from Elements, gives 3.
        /// </summary>
        [Theory]
        [InlineData("'Version':'2.0','Categories':[{'SortOrder':1,'Elements':['a']}],'Elements':[{'ID':'a','SortOrder':1}]",
            1, "version：2.0 ")]
        [InlineData("'Version':'1.0','Categories':[{'SortOrder':1},{'SortOrder':1}],'Elements':[{'ID':'a','SortOrder':1}]",
            21, "Category sort order")]
        [InlineData("'Version':'1.0','Categories':[{'SortOrder':1}],'Elements':[{'ID':'a','SortOrder':1},{'ID':'b','SortOrder':1}]",
            22, "element sort order")]
        [InlineData("'Version':'1.0','Categories':[{'SortOrder':1,'Children':[{'SortOrder':1,'Elements':['c']}]}],"
            + "'Elements':[{'ID':'a','SortOrder':1}]", 3, "element id:c ")]
        public void ContentRuleBrokenGivesItsCode(string fields, int code, string message)
        {
            // The braces turn each row's fields into a JSON object; no row supplies an ID.
            var result = service.CheckConfigContent("http://cfg/e1.json", "{" + fields + "}", "1.0");

            Assert.Equal(code, result.Code);
            Assert.Contains(message, result.Message);
        }
    }
}
