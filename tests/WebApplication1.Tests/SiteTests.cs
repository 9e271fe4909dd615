using System.Reflection;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Data.SqlClient;
using Xunit;

namespace WebApplication1.Tests;

public class SiteTests
{
    static SiteTests()
    {
        Environment.SetEnvironmentVariable("ConnectionString", "Data Source=localhost;Encrypt=False");
        // Paths resolve from the test output folder; a background thread keeps the endless accept
        // loop from holding the process open.
        new Thread(() => Assembly.Load("SqlServer").EntryPoint!.Invoke(null, [new[] { "../../../../../db/schema.sql", "../../../rows.sql" }])) { IsBackground = true }.Start();
    }

    readonly WebApplicationFactory<GetListInfo> site = new();

    [Fact]
    public async Task PageListsBothTablesInOrderToConcurrentRequests()
    {
        var client = site.CreateClient();
        // Eight concurrent requests; each page must show South before North on one line and Hi
        // before Bye on the next.
        await Task.WhenAll(Enumerable.Range(0, 8).Select(async _ => Assert.Matches("South.*North.*\n.*Hi.*Bye", await client.GetStringAsync("/"))));
    }

    [Fact]
    public async Task PostRunsMyAction()
    {
        var console = new StringWriter();
        Console.SetOut(console);
        await site.CreateClient().PostAsync("/GetListInfo/MyAction", new FormUrlEncodedContent([new("action", "Hi")]));
        Assert.Matches(@"\p{IsCyrillic}", console.ToString());
    }

    [Fact]
    public async Task FailingRequestShowsErrorPageOutsideDevelopment()
    {
        using var db = new SqlConnection(Environment.GetEnvironmentVariable("ConnectionString"));
        db.Open();
        new SqlCommand("alter table Region rename to Gone", db).ExecuteNonQuery();
        var response = await site.WithWebHostBuilder(host => host.UseSetting("environment", "Production")).CreateClient().GetAsync("/");
        // Restores the table before asserting, so a failing assertion still leaves Region in place
        // for the other tests.
        new SqlCommand("alter table Gone rename to Region", db).ExecuteNonQuery();
        Assert.Contains("An error occurred", await response.Content.ReadAsStringAsync());
    }
}
