using Drarotor.RetailService.Common.Domain.Helpers;

namespace Drarotor.RetailService.Tests;

/// <summary>
/// Rules of the domain parts that sign-in and the Rtom client forms rest on.
/// </summary>
public class DomainRulesTests
{
    [Theory]
    [InlineData("9161234567", true)]
    [InlineData("89161234567", true)]
    [InlineData("59161234567", false)]
    [InlineData("916123456", false)]
    [InlineData("", false)]
    public void IsValidMobilePhone_AcceptsTenDigitsOrElevenStartingWith7Or8(string number, bool expected)
    {
        Assert.Equal(expected, number.IsValidMobilePhone());
    }
}
