using System.Reflection;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace WebApplication1.Tests;

public class SiteTests
{
    static SiteTests()
    {
        var folder = AppContext.BaseDirectory + "../../../";
        Environment.SetEnvironmentVariable("ConnectionString", "Data Source=localhost;Encrypt=False");
        new Thread(() => Assembly.Load("SqlServer").EntryPoint!.Invoke(null, [new[] { folder + "../../db/schema.sql", folder + "rows.sql" }])) { IsBackground = true }.Start();
    }

    [Fact]
    public void ReadsTheTablesInOrder()
    {
        Assert.Equal(["South", "North"], GetListInfo.GetRegion());
        Assert.Equal(["Thanks", "Congratulations"], GetListInfo.GetReciplentMessage());
    }
}
