/*
 * Checks the home page after sign-in: news, contests, tasks and task progress all render, and a
 * pop-up message is shown in a dialog.
 */
using Bunit;
using HomePage = Drarotor.RetailService.Mobile.Components.Pages.Home.Index;

namespace Drarotor.RetailService.Tests;

public class HomeJobsTests : AppTestContext
{
    [Fact]
    public async Task Job11_SeeTheHomeDashboardAndPopUp()
    {
        await SignInAsync();
        var page = Render<HomePage>();

        page.Until(() =>
        {
            Assert.Contains("С 20 июня в магазинах меняется график инкассации", page.Markup);
            Assert.Contains("ANNA-2025", page.Markup);
            Assert.Contains("Открытие нового магазина на Ленинском", page.Markup);
            Assert.Contains("Лучший продавец месяца", page.Markup);
            Assert.Contains("Пройти обучение по кассе", page.Markup);
            Assert.Contains("Выполнено задач: 25 %", page.Markup);
            Assert.Contains("Новый конкурс «Лучший продавец месяца»", page.Find(".dialog_overlay_show").TextContent);
        });

        page.Find(".dialog_overlay_show button:contains('Закрыть')").Click();

        page.Until(() => Assert.Empty(page.FindAll(".dialog_overlay_show")));
        // Closing the pop-up must remove the employee's entry from the server's pop-up messages;
        // SpinUntil polls for up to Steps.Wait, because the removal can come after the dialog is
        // gone.
        Assert.True(SpinWait.SpinUntil(() => !ServerState.PopUpMessages.ContainsKey("00012345"), Steps.Wait));
    }
}
