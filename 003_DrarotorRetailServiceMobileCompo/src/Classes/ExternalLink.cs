/*
 * Describes an external page to open and decides which URLs navigation from it may reach; success
 * is reported to a caller-supplied delegate.
 */
using System.Text.RegularExpressions;

namespace Drarotor.RetailService.Mobile.Components.Classes;

public class ExternalLink
{
    public string Url { get; set; }

    public string Title { get; set; }

    public ExternalLinkRules NavigationRules { get; set; }

    public Func<string, bool> SuccessCondition { get; set; }

    public Action<string> SuccessCallback { get; set; }

    /// <summary>
    /// Does nothing when no callback is set.
    /// </summary>
    public void NotifyAboutSuccessCondition(string res) => SuccessCallback?.Invoke(res);

    /// <summary>
    /// A URL passes when it equals Url exactly, when AllowAll is set, when it starts with any
    /// AllowedUrls entry, or when it matches AllowedPattern; with no rules only the exact Url
    /// passes.
    /// </summary>
    public bool IsNavigateToUrlAllowed(string url)
    {
        if (url.Equals(Url))
        {
            return true;
        }

        if (NavigationRules is null)
        {
            return false;
        }

        if (NavigationRules.AllowAll ||
            (NavigationRules.AllowedUrls?.Any(url.StartsWith) ?? false))
        {
            return true;
        }

        // An empty or null pattern rejects rather than matching everything.
        return !string.IsNullOrEmpty(NavigationRules.AllowedPattern) && Regex.IsMatch(url, NavigationRules.AllowedPattern);
    }
}

public class ExternalLinkRules
{
    public bool AllowAll { get; set; }

    public string AllowedPattern { get; set; }

    public List<string> AllowedUrls { get; set; }
}
