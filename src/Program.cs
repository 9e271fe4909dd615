/*
 * Hosts Razor Pages, the default controller route and a server-side Blazor hub. Services are
 * registered on the builder before Build, and middleware is added to the built app before Run
 * blocks.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using WebApplication1;

internal class Program
{
    private static void Main(string[] args)
    {
        var builer = WebApplication.CreateBuilder(args);
        builer.Services.AddServerSideBlazor();
        builer.Services.AddRazorPages();
        var app = builer.Build();
        app.UseStaticFiles();
        // Outside Development, unhandled exceptions are re-executed against the /Error page and
        // HSTS headers are sent.
        if (!app.Environment.IsDevelopment())
        {
            app.UseExceptionHandler("/Error");
            app.UseHsts();
        }
        app.UseHttpsRedirection();
        app.UseStaticFiles();
        app.UseRouting();
        app.UseAuthorization();
        app.MapRazorPages();
        app.MapDefaultControllerRoute();
        app.MapBlazorHub();
        app.Run();
    }
}
