/*
 * Hosts the app's tabbed shell by rendering a single ShellComponent and feeding it two render
 * fragments: one registering every routed page under its tab and one supplying each tab's icon.
 * All routing data is built by static helpers, so the page map is fixed at compile time. A
 * component reference captured during rendering is what GoTo and the platform back-button handler
 * forward to. The back-button subscription is made in OnInitialized and removed in Dispose.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Components.Shared.Components.ShellComponent;
namespace Drarotor.RetailService.Mobile.Components.Shared.Components;

public class ShellPage : ComponentBase, IDisposable
{
    [Inject]
    private IStateManager _stateManager { get; set; }
    
    [Inject]
    private IPlatformDeviceService _platformDeviceService { get; set; }
    
    [Inject]
    private INotifierService _nService { get; set; }
    
    private ShellComponent.ShellComponent _component;

    /// <summary>
    /// The method groups are cast to RenderFragment because AddAttribute takes an object and would
    /// not convert a method group on its own.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ShellComponent.ShellComponent>(0);
        builder.AddAttribute(1, "Pages", (RenderFragment)BuildPages);
        builder.AddAttribute(2, "Tabs", (RenderFragment)BuildTabs);
        // The reference is only assigned once ShellComponent has rendered. _onBackClicked and both
        // GoTo overloads use it afterwards.
        builder.AddComponentReferenceCapture(3, value => _component = (ShellComponent.ShellComponent)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Each call wraps one tab's page set in a ShellTabPageItem keyed by the tab route name. These
    /// keys are the same strings BuildTabs passes as TabRouteName.
    /// </summary>
    private static void BuildPages(RenderTreeBuilder builder)
    {
        AddTabPageItem(builder, "home", BuildHomePages);
        AddTabPageItem(builder, "work", BuildWorkPages);
        AddTabPageItem(builder, "profile", BuildProfilePages);
    }

    /// <summary>
    /// Pages are registered per tab, so a route such as news or contests listed here and in
    /// BuildWorkPages gets a separate container in each tab.
    /// </summary>
    private static void BuildHomePages(RenderTreeBuilder builder)
    {
        AddPage<Pages.Home.Index>(builder, "");
        AddPage<Pages.News.Index>(builder, "news");
        // The same VideoLessons component is registered under two routes, and only the StoreType
        // passed as InitPurposeType differs between them.
        AddVideoLessonPage(builder, "videoLessonPawn", StoreType.Pawn);
        AddVideoLessonPage(builder, "videoLessonRetail", StoreType.Retail);
        AddPage<Pages.Contests.Index>(builder, "contests");
        AddPage<Pages.TimeSheets.Index>(builder, "timeSheets");
        AddPage<Pages.WorkerTasks.Index>(builder, "workerTasks");
        // timeSheets, timeSheets/personal and timeSheets/store all render TimeSheets.Index with no
        // parameters. Nothing in this file tells the three apart beyond their route names.
        AddPage<Pages.TimeSheets.Index>(builder, "timeSheets/personal");
        AddPage<Pages.TimeSheets.Index>(builder, "timeSheets/store");
        AddPage<Pages.StoreOrders.Index>(builder, "storeOrders");
        AddPage<Pages.StoreOrders.PositionList>(builder, "storeOrderPositions");
        AddPage<Pages.StoreOrders.OzonPositionList>(builder, "ozonStoreOrderPositions");
        AddPage<Pages.Rtom.Index>(builder, "rtom");
        AddPage<Pages.Questionnaires.Index>(builder, "questionnaires");
        AddPage<Pages.RtomSbp.Index>(builder, "rtomSbp");
        AddPage<Pages.Welcome.Index>(builder, "welcome");
    }

    private static void BuildWorkPages(RenderTreeBuilder builder)
    {
        AddPage<Pages.Work.Index>(builder, "");
        AddPage<Pages.InputHelper.Index>(builder, "inputHelper");
        AddPage<Pages.MaterialSearch.Index>(builder, "materialSearch");
        AddPage<Pages.StoreFile.Index>(builder, "storeFile");
        AddPage<Pages.StoreFile.Index>(builder, "storeFile/directory");
        AddPage<Pages.QrGenerator.Index>(builder, "qrGenerator");
        AddPage<Pages.VaccinationChecker.Index>(builder, "vaccinationChecker");
        AddPage<Pages.News.Index>(builder, "news");
        AddPage<Pages.Contests.Index>(builder, "contests");
        AddPage<Pages.TimeSheets.Index>(builder, "timeSheets");
        AddPage<Pages.WorkerTasks.Index>(builder, "workerTasks");
        AddPage<Pages.MaterialUinAssign.Index>(builder, "materialUinAssign");
        AddPage<Pages.ProviderWeightAssign.Index>(builder, "providerWeightAssign");
        AddPage<Pages.TimeSheets.Index>(builder, "timeSheets/personal");
        AddPage<Pages.TimeSheets.Index>(builder, "timeSheets/store");
        AddPage<Pages.StoreTaskForPhotos.Index>(builder, "storeTaskForPhotos");
        AddPage<Pages.StorePhotoReports.Index>(builder, "storePhotoReports");
        AddPage<Pages.PawnPzForPhotos.Index>(builder, "pawnPzForPhotos");
        AddPage<Pages.LombardPartnerDocuments.Index>(builder, "lombardPartnerDocuments");
        AddVideoLessonPage(builder, "videoLessonPawn", StoreType.Pawn);
        AddVideoLessonPage(builder, "videoLessonRetail", StoreType.Retail);
        AddPage<Pages.StoreOrders.Index>(builder, "storeOrders");
        AddPage<Pages.StoreOrders.PositionList>(builder, "storeOrderPositions");
        AddPage<Pages.StoreOrders.OzonPositionList>(builder, "ozonStoreOrderPositions");
        AddPage<Pages.ContactToManager.Index>(builder, "contactToManager");
        AddPage<Pages.Rtom.Index>(builder, "rtom");
        AddPage<Pages.RtomSbp.Index>(builder, "rtomSbp");
        AddPage<Pages.ShowcaseRates.Index>(builder, "showcaseRates");
        AddPage<Pages.PromoMaterialRates.Index>(builder, "promoMaterialRates");
        AddPage<Pages.Questionnaires.Index>(builder, "questionnaires");
        AddPage<Pages.StoreInventories.Index>(builder, "storeInventories");
        AddPage<Pages.StoreInventories.DataIndex>(builder, "storeInventories/data");
    }

    private static void BuildProfilePages(RenderTreeBuilder builder)
    {
        AddPage<Pages.Profile.Index>(builder, "");
        // Both category-level routes render the same ShopForBonuses.Index component.
        AddPage<Pages.ShopForBonuses.Index>(builder, "shopForBonusesCatLvl1");
        AddPage<Pages.ShopForBonuses.Index>(builder, "shopForBonusesCatLvl2");
        AddPage<Pages.ShopForBonuses.Products.Index>(builder, "shopForBonusesProducts");
        AddPage<Pages.AccountsInfo.Index>(builder, "accountsInfo");
    }

    private static void BuildTabs(RenderTreeBuilder builder)
    {
        // The icon string is inserted as raw markup, so it must be well-formed HTML.
        AddTab(builder, "home", "<i class=\"las la-home\"></i>");
        AddTab(builder, "work", "<i class=\"las la-tools\"></i>");
        AddTab(builder, "profile", "<i class=\"las la-user\"></i>");
    }

    private static void AddTabPageItem(RenderTreeBuilder builder, string tabRouteName, RenderFragment pages)
    {
        builder.OpenComponent<ShellTabPageItem>(0);
        builder.AddComponentParameter(1, "TabRouteName", tabRouteName);
        builder.AddAttribute(2, "ChildContent", pages);
        builder.CloseComponent();
    }

    /// <summary>
    /// The page is not created here. The lambda is only invoked when ShellTabPageContainer renders
    /// its ChildContent, and TPage is captured in the closure.
    /// </summary>
    private static void AddPage<TPage>(RenderTreeBuilder builder, string routeName) where TPage : IComponent
    {
        builder.OpenComponent<ShellTabPageContainer>(0);
        builder.AddComponentParameter(1, "RouteName", routeName);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<TPage>(0);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Works like AddPage but fixes the component to VideoLessons.Index and closes over
    /// purposeType. Each registration keeps its own value, for example Pawn for videoLessonPawn.
    /// </summary>
    private static void AddVideoLessonPage(RenderTreeBuilder builder, string routeName, StoreType purposeType)
    {
        builder.OpenComponent<ShellTabPageContainer>(0);
        builder.AddComponentParameter(1, "RouteName", routeName);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<Pages.VideoLessons.Index>(0);
            content.AddComponentParameter(1, "InitPurposeType", purposeType);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private static void AddTab(RenderTreeBuilder builder, string tabRouteName, string iconMarkup)
    {
        builder.OpenComponent<ShellTabItem>(0);
        builder.AddComponentParameter(1, "TabRouteName", tabRouteName);
        // The markup is wrapped in a fragment because ShellTabItem receives it as ChildContent
        // rather than as a string parameter.
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(0, iconMarkup)));
        builder.CloseComponent();
    }

    protected override void OnInitialized()
    {
        // The handler is attached to a service event, so it must be detached in Dispose. Otherwise
        // the service keeps referencing this component after it is gone.
        _nService.PlatformGoBackClicked += _onBackClicked;
    }

    private void _onBackClicked(object sender, PlatformGoBackClickedArgs e)
    {
        // The value returned by ShellComponent.GoBack is written into the event args, which tells
        // whoever raised the event whether the shell handled the back step.
        e.IsGoBack = _component.GoBack();
    }

    /// <summary>
    /// This unsubscribes the exact delegate added in OnInitialized.
    /// </summary>
    public void Dispose()
    {
        _nService.PlatformGoBackClicked -= _onBackClicked;
    }

    /// <summary>
    /// Navigates by page route name alone. The replace flag, false unless given, is passed straight
    /// through to ShellComponent.GoTo.
    /// </summary>
    internal void GoTo(string pageRouteName, object param, bool replace = false)
    {
        _component.GoTo(pageRouteName, param, replace);
    }

    /// <summary>
    /// This overload also names the tab, so a page route registered in several tabs, such as news,
    /// can be targeted in a specific one.
    /// </summary>
    internal void GoTo(string tabRouteName, string pageRouteName, object param)
    {
        _component.GoTo(tabRouteName, pageRouteName, param);
    }
}
