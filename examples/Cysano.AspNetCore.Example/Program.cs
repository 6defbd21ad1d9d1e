/*
 * Puts a Greeting into the static BaseSingleton.AllSingletons and a Counter into the NewLife
 * ObjectContainer, then builds a web app whose AddAllSingletons call brings both into ASP.NET Core
 * injection. Both registrations sit above that call so they are already present when it runs.
 */
using Cysano;
using Cysano.Example;
using Cysano.Helpers;
using Cysano.Infrastructure;
using Microsoft.AspNetCore.Mvc;
using NewLife.Model;

BaseSingleton.AllSingletons[typeof(Greeting)] = new Greeting("Hello");
ObjectContainer.Current.AddSingleton<Counter, Counter>();

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddControllers();
builder.Services.AddAllSingletons();
var app = builder.Build();
app.MapControllers();
app.Run();

namespace Cysano.Example
{
    /// <summary>问候语</summary>
    public record Greeting(string Text);

    /// <summary>保存次数</summary>
    public class Counter
    {
        private int _count;
        /// <summary>下一个次数</summary>
        public int Next()
        {
            // Interlocked keeps concurrent requests from getting the same number; the first call
            // returns 1.
            return Interlocked.Increment(ref _count);
        }
    }

    /// <summary>保存，用 DGResult 应答</summary>
    public class SaveController(Greeting greeting, Counter counter) : ControllerBase
    {
        /// <summary>保存名字</summary>
        [HttpPost("/save")]
        public DGResult Save(string name)
        {
            // A result with no state code given answers failure, as DGResultTests checks for the
            // parameterless constructor.
            if (string.IsNullOrEmpty(name)) return new DGResult { Message = "name is empty" };
            // The second argument becomes the message, so the name "Ann" gives "Hello, Ann" with
            // count 1, then 2 on the next save.
            return new DGResult(StateCode.success, $"{greeting.Text}, {name}", new { name, count = counter.Next() });
        }
    }
}
