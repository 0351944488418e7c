/*
 * Form and popup kinds for the account password screens, with values starting at 1, so a default
 * value of 0 matches no named member of either enum.
 */
namespace Drarotor.RetailService.Mobile.Components.Pages.AccountsInfo
{
    public enum AccountsInfoFormType
    {
        /// <summary>
        ///     Смена пароля
        /// </summary>
        ChangePassword = 1,

        /// <summary>
        ///     Сброс пароля
        /// </summary>
        ResetPassword = 2,

        PasswordWasReseted = 3,

        PasswordWasChanged = 4
    }

    public enum AccountsInfoPopupType
    {
        FailedToUpdateSapPassword = 1
    }
}
