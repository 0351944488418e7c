/*
 * Builds the "Инструменты приложения" tools screen as a render tree: one HeaderPage whose back
 * button is wired to ShellComponent.CanGoBack and GoBack, and whose Body holds four panels of
 * ToolItem tiles. The first panel has no heading; the other three sit under the headings Розница,
 * Ломбарды and Прочие. Each tile gets a caption, a hex colour, an icon class and an OnClick
 * callback that passes a fixed route string to the inherited GoTo. Only the ТМЦ tile depends on
 * state: StateManager.Employee.EmployeeGroups picks its route or leaves it out, and this is read
 * afresh each time the tree is built.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Drarotor.RetailService.Common.Domain.Extensions;

namespace Drarotor.RetailService.Mobile.Components.Pages.Work;

/// <summary>
/// Declares no fields or state of its own; GoTo, GoBack, ShellComponent and StateManager are not
/// declared here, so they come from ShellNavigationPageBase.
/// </summary>
public class Index : ShellNavigationPageBase
{
    /// <summary>
    /// Rebuilds the whole tree on each render, and Blazor diffs it against the previous one by
    /// sequence number. Each number is a literal tied to its position in the source and grows in
    /// source order. When adding or moving a tile, give it new numbers in order and never reuse one
    /// from another position, or the diff may match unrelated frames.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // HeaderPage stays open until the CloseComponent at the end of the method, so every
        // parameter and the Body fragment below belong to it; an Open without its matching Close
        // corrupts the tree.
        __builder.OpenComponent<Drarotor.RetailService.Mobile.Components.Shared.Components.HeaderPage>(0);
        // CanGoBack is read once per render, so the back button's visibility reflects the shell's
        // state as of the last render, not live.
        __builder.AddComponentParameter(1, "CanBack", ShellComponent.CanGoBack);
        // Passing this as the receiver ties the callback to this page; the lambda only forwards to
        // the inherited GoBack and returns nothing awaited.
        __builder.AddComponentParameter(2, "OnBackClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () => GoBack()));
        // The same literal goes to both the top header and Header1; changing the title means
        // editing both parameters.
        __builder.AddComponentParameter(3, "TopHeaderCaption", "Инструменты приложения");
        __builder.AddComponentParameter(4, "Header1Caption", "Инструменты приложения");
        // Body is passed as a RenderFragment attribute, and its lambda gets its own builder,
        // __builder2. Everything inside must be written to __builder2; writing to the outer
        // __builder here would place frames in the header, not the body.
        __builder.AddAttribute(5, "Body", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            // The "container indent" div wraps all four panels and their headings and is closed by
            // the last CloseElement in the fragment.
            __builder2.OpenElement(6, "div");
            __builder2.AddAttribute(7, "class", "container indent");
            // First panel, with no heading, closed by the CloseElement after the Документы tile.
            __builder2.OpenElement(8, "div");
            __builder2.AddAttribute(9, "class", "panel_light  indent_half");
            // Each ToolItem follows the same steps: open, set Caption, Color, IconClass,
            // optionally IsLast, set OnClick, then close. A new tile needs the full set and its
            // own CloseComponent.
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(10);
            __builder2.AddComponentParameter(11, "Caption", "Помощник ввода");
            __builder2.AddComponentParameter(12, "Color", "#3F75F4");
            __builder2.AddComponentParameter(13, "IconClass", "las la-keyboard");
            __builder2.AddComponentParameter(14, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () =>
            {
                // The route is a plain string literal handed to GoTo; nothing checks it here, so a
                // misspelt route is only seen when the tile is tapped.
                GoTo("inputHelper");
            }));
            __builder2.CloseComponent();
            // Only whitespace is added between tiles, keeping the spacing the page markup had
            // between inline elements.
            __builder2.AddMarkupContent(15, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(16);
            __builder2.AddComponentParameter(17, "Caption", "Фотоотчеты");
            __builder2.AddComponentParameter(18, "Color", "#b52c2c");
            __builder2.AddComponentParameter(19, "IconClass", "las la-camera");
            __builder2.AddComponentParameter(20, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () =>
            {
                GoTo("storePhotoReports");
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(21, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(22);
            __builder2.AddComponentParameter(23, "Caption", "Новости");
            __builder2.AddComponentParameter(24, "Color", "#E8143F");
            __builder2.AddComponentParameter(25, "IconClass", "las la-newspaper");
            __builder2.AddComponentParameter(26, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () =>
            {
                GoTo("news");
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(27, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(28);
            __builder2.AddComponentParameter(29, "Caption", "Конкурсы");
            __builder2.AddComponentParameter(30, "Color", "#EA8E15");
            __builder2.AddComponentParameter(31, "IconClass", "las la-trophy");
            __builder2.AddComponentParameter(32, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () =>
            {
                GoTo("contests");
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(33, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(34);
            __builder2.AddComponentParameter(35, "Caption", "Показатели");
            __builder2.AddComponentParameter(36, "Color", "#C1C16A");
            __builder2.AddComponentParameter(37, "IconClass", "las la-wallet");
            __builder2.AddComponentParameter(38, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () =>
            {
                GoTo("timeSheets");
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(39, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(40);
            __builder2.AddComponentParameter(41, "Caption", "Задачи");
            __builder2.AddComponentParameter(42, "Color", "#83AF44");
            __builder2.AddComponentParameter(43, "IconClass", "las la-tasks");
            __builder2.AddComponentParameter(44, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () =>
            {
                GoTo("workerTasks");
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(45, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(46);
            __builder2.AddComponentParameter(47, "Caption", "Обучение");
            __builder2.AddComponentParameter(48, "Color", "#7fb5f9");
            __builder2.AddComponentParameter(49, "IconClass", "las la-graduation-cap");
            __builder2.AddComponentParameter(50, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () =>
            {
                GoTo("videoLessonRetail");
            }));
            __builder2.CloseComponent();
            // Chooses the ТМЦ tile from the employee's groups through ContainsOnlyOne, first with
            // 2 and 3, then with 7. If the first check is true, the tile goes to
            // "storeInventories/data". If it is false and the second check is also false, the tile
            // goes to "storeInventories". If the first is false and the second true, no ТМЦ tile
            // is rendered. StateManager.Employee and its EmployeeGroups are dereferenced directly,
            // so they must be set before this page renders.
            if (StateManager.Employee.EmployeeGroups.ContainsOnlyOne<byte>(2, 3))
            {
                // This branch uses sequence numbers 51–55 and the other 56–60. If the employee's
                // groups change between renders so the other branch is taken, Blazor sees a
                // different frame and replaces the ToolItem instead of updating it in place.
                __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(51);
                __builder2.AddComponentParameter(52, "Caption", "ТМЦ");
                __builder2.AddComponentParameter(53, "Color", "#0969A2");
                __builder2.AddComponentParameter(54, "IconClass", "las la-calendar");
                __builder2.AddComponentParameter(55, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () =>
                {
                    // The route differs from the else branch only by the "/data" suffix; the
                    // caption, colour and icon are identical, so on screen the two tiles look the
                    // same.
                    GoTo("storeInventories/data");
                }));
                __builder2.CloseComponent();
            }
            else if (!StateManager.Employee.EmployeeGroups.ContainsOnlyOne<byte>(7))
            {
                __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(56);
                __builder2.AddComponentParameter(57, "Caption", "ТМЦ");
                __builder2.AddComponentParameter(58, "Color", "#0969A2");
                __builder2.AddComponentParameter(59, "IconClass", "las la-calendar");
                __builder2.AddComponentParameter(60, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () =>
                {
                    GoTo("storeInventories");
                }));
                __builder2.CloseComponent();
            }
            // Опросы is emitted after the ТМЦ branch whichever way it went, including when no ТМЦ
            // tile is rendered.
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(61);
            __builder2.AddComponentParameter(62, "Caption", "Опросы");
            __builder2.AddComponentParameter(63, "Color", "#60c4e9");
            __builder2.AddComponentParameter(64, "IconClass", "las la-comment-dots");
            __builder2.AddComponentParameter(65, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () =>
            {
                GoTo("questionnaires");
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(66, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(67);
            __builder2.AddComponentParameter(68, "Caption", "Документы");
            __builder2.AddComponentParameter(69, "Color", "#54D644");
            __builder2.AddComponentParameter(70, "IconClass", "las la-file-alt");
            // IsLast is set only on the final tile of each panel ("Документы", "Оценка рекламы",
            // "Фото документов клиентов", "Назначить УИН"). When a tile is added at the end of a
            // panel or the last one is moved, IsLast has to move with it.
            __builder2.AddComponentParameter(71, "IsLast", true);
            __builder2.AddComponentParameter(72, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () =>
            {
                GoTo("storeFile");
            }));
            __builder2.CloseComponent();
            // Closes the first panel; the heading and panel that follow are siblings inside the
            // container div, not children of this panel.
            __builder2.CloseElement();
            __builder2.AddMarkupContent(73, "\r\n            ");
            // The heading is inserted as a raw HTML string, so renaming it means editing the
            // markup literal, including its escaped quotes and tags; it is not diffed piece by
            // piece.
            __builder2.AddMarkupContent(74, "<h4 class=\"indent\">\r\n                Розница\r\n            </h4>\r\n            ");
            // Розница panel, holding five tiles, closed after Оценка рекламы.
            __builder2.OpenElement(75, "div");
            __builder2.AddAttribute(76, "class", "panel_light  indent_half");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(77);
            __builder2.AddComponentParameter(78, "Caption", "RTOM");
            __builder2.AddComponentParameter(79, "Color", "#ff3838");
            // RTOM and Оценка рекламы both use the "las la-store" icon class and differ only in
            // caption, colour and route.
            __builder2.AddComponentParameter(80, "IconClass", "las la-store");
            __builder2.AddComponentParameter(81, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () =>
            {
                GoTo("rtom");
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(82, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(83);
            __builder2.AddComponentParameter(84, "Caption", "Интернет заказы");
            __builder2.AddComponentParameter(85, "Color", "#5a94ff");
            __builder2.AddComponentParameter(86, "IconClass", "las la-shopping-basket");
            __builder2.AddComponentParameter(87, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () =>
            {
                GoTo("storeOrders");
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(88, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(89);
            __builder2.AddComponentParameter(90, "Caption", "Задания на фото");
            __builder2.AddComponentParameter(91, "Color", "#5847ef");
            __builder2.AddComponentParameter(92, "IconClass", "las la-camera-retro");
            __builder2.AddComponentParameter(93, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () =>
            {
                GoTo("storeTaskForPhotos");
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(94, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(95);
            __builder2.AddComponentParameter(96, "Caption", "Оценка витрин");
            __builder2.AddComponentParameter(97, "Color", "#efb347");
            __builder2.AddComponentParameter(98, "IconClass", "las la-thumbs-up");
            __builder2.AddComponentParameter(99, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () =>
            {
                GoTo("showcaseRates");
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(100, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(101);
            __builder2.AddComponentParameter(102, "Caption", "Оценка рекламы");
            __builder2.AddComponentParameter(103, "Color", "#e1a1cb");
            __builder2.AddComponentParameter(104, "IconClass", "las la-store");
            __builder2.AddComponentParameter(105, "IsLast", true);
            __builder2.AddComponentParameter(106, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () =>
            {
                GoTo("promoMaterialRates");
            }));
            __builder2.CloseComponent();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(107, "\r\n            ");
            // Ломбарды heading, followed by a panel of two tiles.
            __builder2.AddMarkupContent(108, "<h4 class=\"indent\">\r\n                Ломбарды\r\n            </h4>\r\n            ");
            // The panel class string repeats the first panel's, with its two spaces, so all four
            // panels share the same styling.
            __builder2.OpenElement(109, "div");
            __builder2.AddAttribute(110, "class", "panel_light  indent_half");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(111);
            __builder2.AddComponentParameter(112, "Caption", "Фото предметов залога");
            __builder2.AddComponentParameter(113, "Color", "#ef4747");
            __builder2.AddComponentParameter(114, "IconClass", "las la-mobile");
            __builder2.AddComponentParameter(115, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () =>
            {
                GoTo("pawnPzForPhotos");
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(116, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(117);
            __builder2.AddComponentParameter(118, "Caption", "Фото документов клиентов");
            // Uses the same colour as the Документы tile in the first panel.
            __builder2.AddComponentParameter(119, "Color", "#54D644");
            __builder2.AddComponentParameter(120, "IconClass", "las la-id-card");
            __builder2.AddComponentParameter(121, "IsLast", true);
            __builder2.AddComponentParameter(122, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () =>
            {
                GoTo("lombardPartnerDocuments");
            }));
            __builder2.CloseComponent();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(123, "\r\n            ");
            // Прочие heading; its panel holds six tiles and ends with Назначить УИН.
            __builder2.AddMarkupContent(124, "<h4 class=\"indent\">\r\n                Прочие\r\n            </h4>\r\n            ");
            __builder2.OpenElement(125, "div");
            __builder2.AddAttribute(126, "class", "panel_light  indent_half");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(127);
            // From here on the tiles of this panel show for every employee; unlike ТМЦ, none of
            // them looks at StateManager.
            __builder2.AddComponentParameter(128, "Caption", "Проверка сертификата");
            __builder2.AddComponentParameter(129, "Color", "#E8143F");
            __builder2.AddComponentParameter(130, "IconClass", "las la-medkit");
            __builder2.AddComponentParameter(131, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () =>
            {
                GoTo("vaccinationChecker");
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(132, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(133);
            __builder2.AddComponentParameter(134, "Caption", "Генератор Qr Сode");
            __builder2.AddComponentParameter(135, "Color", "#EF8547");
            __builder2.AddComponentParameter(136, "IconClass", "las la-qrcode");
            __builder2.AddComponentParameter(137, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () =>
            {
                GoTo("qrGenerator");
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(138, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(139);
            __builder2.AddComponentParameter(140, "Caption", "Связаться с руководством");
            __builder2.AddComponentParameter(141, "Color", "#ef4747");
            __builder2.AddComponentParameter(142, "IconClass", "las la-mail-bulk");
            __builder2.AddComponentParameter(143, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () =>
            {
                GoTo("contactToManager");
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(144, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(145);
            __builder2.AddComponentParameter(146, "Caption", "Поиск изделий");
            __builder2.AddComponentParameter(147, "Color", "#9C85F2");
            __builder2.AddComponentParameter(148, "IconClass", "las la-search");
            // Sequence numbers skip from 148 to 150 here and from 155 to 157 below. Gaps are
            // allowed; the numbers only need to stay fixed for their position and increase.
            __builder2.AddComponentParameter(150, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () =>
            {
                GoTo("materialSearch");
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(151, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(152);
            __builder2.AddComponentParameter(153, "Caption", "Назначить вес производителя");
            // Shares its colour with the ТМЦ tile.
            __builder2.AddComponentParameter(154, "Color", "#0969A2");
            __builder2.AddComponentParameter(155, "IconClass", "las la-weight-hanging");
            __builder2.AddComponentParameter(157, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () =>
            {
                GoTo("providerWeightAssign");
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(158, "\r\n                ");
            __builder2.OpenComponent<global::Drarotor.RetailService.Mobile.Components.Shared.Components.ToolItem>(159);
            __builder2.AddComponentParameter(160, "Caption", "Назначить УИН");
            __builder2.AddComponentParameter(161, "Color", "#83AF44");
            __builder2.AddComponentParameter(162, "IconClass", "las la-barcode");
            __builder2.AddComponentParameter(163, "IsLast", true);
            __builder2.AddComponentParameter(164, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () =>
            {
                GoTo("materialUinAssign");
            }));
            __builder2.CloseComponent();
            // Closes the Прочие panel; the next CloseElement closes the outer container div,
            // leaving the element depth at zero before the fragment ends.
            __builder2.CloseElement();
            __builder2.CloseElement();
        }));
        // Closes HeaderPage after its Body fragment has been supplied as an attribute; the
        // fragment itself runs later, when HeaderPage renders it.
        __builder.CloseComponent();
    }
}
