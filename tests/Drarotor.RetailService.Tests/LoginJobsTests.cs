using Bunit;
using Microsoft.AspNetCore.Components;
using LoginPage = Drarotor.RetailService.Mobile.Components.Pages.Login.Index;

namespace Drarotor.RetailService.Tests;

public class LoginJobsTests : AppTestContext
{
    [Fact]
    public async Task Job02_LogInByStoreLoginAndPassword()
    {
        await StateManager.Initialize();
        var page = Render<LoginPage>();
        page.Find("span:contains('Телефон не подходит?')").Click();

        string[] values = ["shop101", "Shop101!", "1234"];
        for (var i = 0; i < values.Length; i++)
        {
            page.FindAll("form input")[i].Input(values[i]);
            page.FindAll("form input")[i].KeyUp();
        }
        Assert.False(page.Find("button[type=submit]").HasAttribute("disabled"));
        page.Find("form").Submit();

        page.WaitForAssertion(() => Assert.True(StateManager.IsUserAuthenticated, page.Markup), TimeSpan.FromSeconds(10));
        Assert.Equal("00012345", StateManager.Employee.EmployeeCode);
    }
}
