/*
 * Tests that DGResult writes its state code, message, data, extra value and a generated GUID id as
 * JSON. Execute runs each result against a bare HTTP context and reads the response back.
 */
using System.Text.Json;
using Cysano.Helpers;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Cysano.AspNetCore.Tests
{
    public class DGResultTests
    {
        /// <summary>
        /// Supplies logging and MVC core services through RequestServices, where result execution
        /// looks for them.
        /// </summary>
        private static async Task<JsonElement> Execute(DGResult result)
        {
            var services = new ServiceCollection();
            services.AddLogging();
            services.AddMvcCore();
            var http = new DefaultHttpContext { RequestServices = services.BuildServiceProvider() };
            // A MemoryStream replaces the default body so the written JSON can be read back.
            http.Response.Body = new MemoryStream();
            await result.ExecuteResultAsync(new ActionContext(http, new RouteData(), new ActionDescriptor()));
            // Rewinds to 0 so the parse starts at the first written byte rather than the end.
            http.Response.Body.Position = 0;
            return JsonDocument.Parse(http.Response.Body).RootElement;
        }

        [Fact]
        public async Task WritesTheDialogAnswer()
        {
            // The arguments map in order to code, msg, data and ext in the JSON.
            var json = await Execute(new DGResult(StateCode.success, "saved", 42, "tab"));

            Assert.Equal((int)StateCode.success, json.GetProperty("code").GetInt32());
            Assert.Equal("saved", json.GetProperty("msg").GetString());
            Assert.Equal(42, json.GetProperty("data").GetInt32());
            Assert.Equal("tab", json.GetProperty("ext").GetString());
            // No id is passed in, yet a GUID string is still expected.
            Assert.True(Guid.TryParse(json.GetProperty("id").GetString(), out _));
        }

        [Fact]
        public async Task ParameterlessAnswersFailureWithIdAndNeedsContext()
        {
            var json = await Execute(new DGResult());

            Assert.Equal((int)StateCode.failure, json.GetProperty("code").GetInt32());
            Assert.True(Guid.TryParse(json.GetProperty("id").GetString(), out _));
            // Executing with a null ActionContext is expected to throw rather than write anything.
            await Assert.ThrowsAsync<ArgumentNullException>(() => new DGResult().ExecuteResultAsync(null));
        }
    }
}
