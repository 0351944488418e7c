using System;
using System.Diagnostics.CodeAnalysis;
using Drarotor.RetailService.Common.Domain.Extensions;

namespace Drarotor.RetailService.Mobile.Components.Pages.Work;

/// <summary>
/// Tools menu page. It renders a HeaderPage whose body holds four panels of ToolItem tiles, and
/// every tile only navigates through GoTo with a relative route name. The route strings are the
/// only link to the target pages, so renaming a page's route means changing the string here as
/// well.
/// </summary>
public class Index : ShellNavigationPageBase
{
    /// <summary>
    /// Builds the whole page on every render. The only runtime-dependent parts are the back button
    /// state from ShellComponent.CanGoBack and the stock-check tile chosen from
    /// StateManager.Employee.EmployeeGroups. StateManager.Employee and its EmployeeGroups are read
    /// without a null check, so they must be set before this page renders.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Drarotor.RetailService.Mobile.Components.Shared.Components.HeaderPage>(0);
        // The back button is shown only when the shell reports history to return to; the click
        // handler below runs GoBack, which is only reachable while CanBack is true.
        __builder.AddComponentParameter(1, "CanBack", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(ShellComponent.CanGoBack));
        __builder.AddComponentParameter(2, "OnBackClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, (global::System.Action)(() => GoBack()))));
        // The same caption is passed to both header slots, so a change of the page title needs
        // both values updated.
        __builder.AddComponentParameter(3, "TopHeaderCaption", (object)"Инструменты приложения");
        __builder.AddComponentParameter(4, "Header1Caption", (object)"Инструменты приложения");
        // Body is passed with AddAttribute as a RenderFragment, and its lambda uses a second
        // builder. Frames inside it must be written to __builder2, not the outer __builder, or
        // they would land outside the header component.
        __builder.AddAttribute(5, "Body", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.OpenElement(6, "div");
            __builder2.AddAttribute(7, "class", "container indent");
            __builder2.OpenElement(8, "div");
            __builder2.AddAttribute(9, "class", "panel_light  indent_half");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(10);
            __builder2.AddComponentParameter(11, "Caption", (object)"Помощник ввода");
            __builder2.AddComponentParameter(12, "Color", (object)"#3F75F4");
            __builder2.AddComponentParameter(13, "IconClass", (object)"las la-keyboard");
            __builder2.AddComponentParameter(14, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, (global::System.Action)(() =>
            {
                GoTo("inputHelper");
            }))));
            __builder2.CloseComponent();
            // The whitespace markup between tiles only reproduces spacing between elements. Note
            // that it is not emitted around the conditional stock-check tile, so the spacing there
            // differs from the other gaps.
            __builder2.AddMarkupContent(15, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(16);
            __builder2.AddComponentParameter(17, "Caption", (object)"Фотоотчеты");
            __builder2.AddComponentParameter(18, "Color", (object)"#b52c2c");
            __builder2.AddComponentParameter(19, "IconClass", (object)"las la-camera");
            __builder2.AddComponentParameter(20, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, (global::System.Action)(() =>
            {
                GoTo("storePhotoReports");
            }))));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(21, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(22);
            __builder2.AddComponentParameter(23, "Caption", (object)"Новости");
            __builder2.AddComponentParameter(24, "Color", (object)"#E8143F");
            __builder2.AddComponentParameter(25, "IconClass", (object)"las la-newspaper");
            __builder2.AddComponentParameter(26, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, (global::System.Action)(() =>
            {
                GoTo("news");
            }))));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(27, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(28);
            __builder2.AddComponentParameter(29, "Caption", (object)"Конкурсы");
            __builder2.AddComponentParameter(30, "Color", (object)"#EA8E15");
            __builder2.AddComponentParameter(31, "IconClass", (object)"las la-trophy");
            __builder2.AddComponentParameter(32, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, (global::System.Action)(() =>
            {
                GoTo("contests");
            }))));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(33, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(34);
            __builder2.AddComponentParameter(35, "Caption", (object)"Показатели");
            __builder2.AddComponentParameter(36, "Color", (object)"#C1C16A");
            __builder2.AddComponentParameter(37, "IconClass", (object)"las la-wallet");
            __builder2.AddComponentParameter(38, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, (global::System.Action)(() =>
            {
                GoTo("timeSheets");
            }))));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(39, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(40);
            __builder2.AddComponentParameter(41, "Caption", (object)"Задачи");
            __builder2.AddComponentParameter(42, "Color", (object)"#83AF44");
            __builder2.AddComponentParameter(43, "IconClass", (object)"las la-tasks");
            __builder2.AddComponentParameter(44, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, (global::System.Action)(() =>
            {
                GoTo("workerTasks");
            }))));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(45, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(46);
            __builder2.AddComponentParameter(47, "Caption", (object)"Обучение");
            __builder2.AddComponentParameter(48, "Color", (object)"#7fb5f9");
            __builder2.AddComponentParameter(49, "IconClass", (object)"las la-graduation-cap");
            __builder2.AddComponentParameter(50, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, (global::System.Action)(() =>
            {
                GoTo("videoLessonRetail");
            }))));
            __builder2.CloseComponent();
            // ContainsOnlyOne is called with the group codes 2 and 3 here and with 7 below; the
            // codes are compared as byte values, so the literals must match the stored group
            // values exactly. The first branch is tried first, so an employee matching it always
            // gets the "storeInventories/data" route and never the plain one, whatever the second
            // test would say.
            if (StateManager.Employee.EmployeeGroups.ContainsOnlyOne<byte>(2, 3))
            {
                // Both stock-check branches render the same caption, color and icon and differ
                // only in the route. A change to the look of this entry has to be made in both
                // places or the two groups will see different tiles.
                __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(51);
                __builder2.AddComponentParameter(52, "Caption", (object)"ТМЦ");
                __builder2.AddComponentParameter(53, "Color", (object)"#0969A2");
                __builder2.AddComponentParameter(54, "IconClass", (object)"las la-calendar");
                __builder2.AddComponentParameter(55, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, (global::System.Action)(() =>
                {
                    GoTo("storeInventories/data");
                }))));
                __builder2.CloseComponent();
            }
            else if (!StateManager.Employee.EmployeeGroups.ContainsOnlyOne<byte>(7))
            {
                __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(56);
                __builder2.AddComponentParameter(57, "Caption", (object)"ТМЦ");
                __builder2.AddComponentParameter(58, "Color", (object)"#0969A2");
                __builder2.AddComponentParameter(59, "IconClass", (object)"las la-calendar");
                __builder2.AddComponentParameter(60, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, (global::System.Action)(() =>
                {
                    GoTo("storeInventories");
                }))));
                __builder2.CloseComponent();
            }
            // Sequence numbers in this method must stay fixed and rise in source order, and must
            // not depend on runtime values. Blazor matches frames between renders by these
            // numbers, so renumbering or reusing them can make the renderer keep the wrong state
            // for an item.
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(61);
            __builder2.AddComponentParameter(62, "Caption", (object)"Опросы");
            __builder2.AddComponentParameter(63, "Color", (object)"#60c4e9");
            __builder2.AddComponentParameter(64, "IconClass", (object)"las la-comment-dots");
            __builder2.AddComponentParameter(65, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, (global::System.Action)(() =>
            {
                GoTo("questionnaires");
            }))));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(66, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(67);
            __builder2.AddComponentParameter(68, "Caption", (object)"Документы");
            __builder2.AddComponentParameter(69, "Color", (object)"#54D644");
            __builder2.AddComponentParameter(70, "IconClass", (object)"las la-file-alt");
            // IsLast is set only on the final tile of each panel ("Документы", "Оценка рекламы",
            // "Фото документов клиентов", "Назначить УИН"). When a tile is added at the end of a
            // panel or the last one is moved, IsLast has to move with it.
            __builder2.AddComponentParameter(71, "IsLast", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder2.AddComponentParameter(72, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, (global::System.Action)(() =>
            {
                GoTo("storeFile");
            }))));
            __builder2.CloseComponent();
            // Closes the first panel div opened before the "Помощник ввода" tile. Each OpenElement
            // needs a matching CloseElement in the same order, or the frame tree becomes
            // unbalanced.
            __builder2.CloseElement();
            __builder2.AddMarkupContent(73, "\r\n            ");
            // The section headings are emitted as raw markup strings, so they are inserted as HTML
            // and are not escaped; only fixed text should go here.
            __builder2.AddMarkupContent(74, "<h4 class=\"indent\">\r\n                Розница\r\n            </h4>\r\n            ");
            __builder2.OpenElement(75, "div");
            __builder2.AddAttribute(76, "class", "panel_light  indent_half");
            // The "Розница" panel. Its tiles are shown to every employee, because nothing in this
            // method checks the group for them.
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(77);
            __builder2.AddComponentParameter(78, "Caption", (object)"RTOM");
            __builder2.AddComponentParameter(79, "Color", (object)"#ff3838");
            __builder2.AddComponentParameter(80, "IconClass", (object)"las la-store");
            __builder2.AddComponentParameter(81, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, (global::System.Action)(() =>
            {
                GoTo("rtom");
            }))));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(82, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(83);
            __builder2.AddComponentParameter(84, "Caption", (object)"Интернет заказы");
            __builder2.AddComponentParameter(85, "Color", (object)"#5a94ff");
            __builder2.AddComponentParameter(86, "IconClass", (object)"las la-shopping-basket");
            __builder2.AddComponentParameter(87, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, (global::System.Action)(() =>
            {
                GoTo("storeOrders");
            }))));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(88, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(89);
            __builder2.AddComponentParameter(90, "Caption", (object)"Задания на фото");
            __builder2.AddComponentParameter(91, "Color", (object)"#5847ef");
            __builder2.AddComponentParameter(92, "IconClass", (object)"las la-camera-retro");
            __builder2.AddComponentParameter(93, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, (global::System.Action)(() =>
            {
                GoTo("storeTaskForPhotos");
            }))));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(94, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(95);
            __builder2.AddComponentParameter(96, "Caption", (object)"Оценка витрин");
            __builder2.AddComponentParameter(97, "Color", (object)"#efb347");
            __builder2.AddComponentParameter(98, "IconClass", (object)"las la-thumbs-up");
            __builder2.AddComponentParameter(99, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, (global::System.Action)(() =>
            {
                GoTo("showcaseRates");
            }))));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(100, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(101);
            __builder2.AddComponentParameter(102, "Caption", (object)"Оценка рекламы");
            __builder2.AddComponentParameter(103, "Color", (object)"#e1a1cb");
            __builder2.AddComponentParameter(104, "IconClass", (object)"las la-store");
            __builder2.AddComponentParameter(105, "IsLast", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder2.AddComponentParameter(106, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, (global::System.Action)(() =>
            {
                GoTo("promoMaterialRates");
            }))));
            __builder2.CloseComponent();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(107, "\r\n            ");
            __builder2.AddMarkupContent(108, "<h4 class=\"indent\">\r\n                Ломбарды\r\n            </h4>\r\n            ");
            __builder2.OpenElement(109, "div");
            __builder2.AddAttribute(110, "class", "panel_light  indent_half");
            // The "Ломбарды" panel holds two tiles; the second one closes the panel with IsLast
            // set.
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(111);
            __builder2.AddComponentParameter(112, "Caption", (object)"Фото предметов залога");
            __builder2.AddComponentParameter(113, "Color", (object)"#ef4747");
            __builder2.AddComponentParameter(114, "IconClass", (object)"las la-mobile");
            __builder2.AddComponentParameter(115, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, (global::System.Action)(() =>
            {
                GoTo("pawnPzForPhotos");
            }))));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(116, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(117);
            __builder2.AddComponentParameter(118, "Caption", (object)"Фото документов клиентов");
            __builder2.AddComponentParameter(119, "Color", (object)"#54D644");
            __builder2.AddComponentParameter(120, "IconClass", (object)"las la-id-card");
            __builder2.AddComponentParameter(121, "IsLast", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder2.AddComponentParameter(122, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, (global::System.Action)(() =>
            {
                GoTo("lombardPartnerDocuments");
            }))));
            __builder2.CloseComponent();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(123, "\r\n            ");
            __builder2.AddMarkupContent(124, "<h4 class=\"indent\">\r\n                Прочие\r\n            </h4>\r\n            ");
            __builder2.OpenElement(125, "div");
            __builder2.AddAttribute(126, "class", "panel_light  indent_half");
            // The "Прочие" panel. The certificate check tile opens the "vaccinationChecker" route,
            // so the caption and the route name do not match and both should be kept as they are
            // when either is changed.
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(127);
            __builder2.AddComponentParameter(128, "Caption", (object)"Проверка сертификата");
            __builder2.AddComponentParameter(129, "Color", (object)"#E8143F");
            __builder2.AddComponentParameter(130, "IconClass", (object)"las la-medkit");
            __builder2.AddComponentParameter(131, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, (global::System.Action)(() =>
            {
                GoTo("vaccinationChecker");
            }))));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(132, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(133);
            __builder2.AddComponentParameter(134, "Caption", (object)"Генератор Qr Сode");
            __builder2.AddComponentParameter(135, "Color", (object)"#EF8547");
            __builder2.AddComponentParameter(136, "IconClass", (object)"las la-qrcode");
            __builder2.AddComponentParameter(137, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, (global::System.Action)(() =>
            {
                GoTo("qrGenerator");
            }))));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(138, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(139);
            __builder2.AddComponentParameter(140, "Caption", (object)"Связаться с руководством");
            __builder2.AddComponentParameter(141, "Color", (object)"#ef4747");
            __builder2.AddComponentParameter(142, "IconClass", (object)"las la-mail-bulk");
            __builder2.AddComponentParameter(143, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, (global::System.Action)(() =>
            {
                GoTo("contactToManager");
            }))));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(144, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(145);
            __builder2.AddComponentParameter(146, "Caption", (object)"Поиск изделий");
            __builder2.AddComponentParameter(147, "Color", (object)"#9C85F2");
            __builder2.AddComponentParameter(148, "IconClass", (object)"las la-search");
            __builder2.AddComponentParameter(150, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, (global::System.Action)(() =>
            {
                GoTo("materialSearch");
            }))));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(151, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(152);
            __builder2.AddComponentParameter(153, "Caption", (object)"Назначить вес производителя");
            __builder2.AddComponentParameter(154, "Color", (object)"#0969A2");
            __builder2.AddComponentParameter(155, "IconClass", (object)"las la-weight-hanging");
            __builder2.AddComponentParameter(157, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, (global::System.Action)(() =>
            {
                GoTo("providerWeightAssign");
            }))));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(158, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(159);
            __builder2.AddComponentParameter(160, "Caption", (object)"Назначить УИН");
            __builder2.AddComponentParameter(161, "Color", (object)"#83AF44");
            __builder2.AddComponentParameter(162, "IconClass", (object)"las la-barcode");
            __builder2.AddComponentParameter(163, "IsLast", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder2.AddComponentParameter(164, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, (global::System.Action)(() =>
            {
                GoTo("materialUinAssign");
            }))));
            __builder2.CloseComponent();
            __builder2.CloseElement();
            // This closes the outer container div opened at the top of the body fragment. It must
            // come after the last panel is closed, so that all four panels stay inside the
            // container.
            __builder2.CloseElement();
        }));
        // Closes the HeaderPage component opened at the start, after all its parameters and the
        // Body fragment have been added; component parameters cannot be added once this close is
        // done.
        __builder.CloseComponent();
    }
}
