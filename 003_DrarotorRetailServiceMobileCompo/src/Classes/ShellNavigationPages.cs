/*
 * Names shell navigation targets as tab and page pairs: each nested class holds constant tab and
 * page names and builds a PageNavigation from them. HomePage and ProfilePage use an empty page
 * name, WelcomePage shares the home tab and AccountsInfoPage shares the profile tab.
 */
namespace Drarotor.RetailService.Mobile.Components.Classes;

public class PageNavigation
{
    public PageNavigation(string tabName, string pageName)
    {
        TabName = tabName;
        PageName = pageName;
    }

    public string TabName { get; set; }
    public string PageName { get; set; }
    /// <summary>
    /// Not set by the constructor, so it stays null unless the caller assigns it.
    /// </summary>
    public object Params { get; set; }
}

public static class ShellNavigationPages
{
    public class HomePage
    {
        public const string TabName = "home";
        public const string PageName = "";

        /// <summary>
        /// Returns a new instance on each call, so setting Params on one result does not affect
        /// another.
        /// </summary>
        public static PageNavigation GetPageNavigation()
        {
            return new PageNavigation(TabName, PageName);
        }
    }

    public class ProfilePage
    {
        public const string TabName = "profile";
        public const string PageName = "";

        public static PageNavigation GetPageNavigation()
        {
            return new PageNavigation(TabName, PageName);
        }
    }

    public class AccountsInfoPage
    {
        public const string TabName = "profile";
        public const string PageName = "accountsInfo";

        public static PageNavigation GetPageNavigation()
        {
            return new PageNavigation(TabName, PageName);
        }
    }

    public class WelcomePage
    {
        public const string TabName = "home";
        public const string PageName = "welcome";

        public static PageNavigation GetPageNavigation()
        {
            return new PageNavigation(TabName, PageName);
        }
    }
}
