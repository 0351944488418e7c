/*
 * Renders a change-password form in Blazor, building its markup by hand in BuildRenderTree and
 * keeping the typed login and passwords in private fields. Each input change stores its text and
 * recomputes whether the submit button is disabled. Submitting, by the button or an Enter key,
 * sends the trimmed passwords with the login and the Phone parameter to the account API through
 * StateManager.ExecApi, with the notifier's loader shown around the call. The outcome goes into
 * _isSuccess and _errors: errors appear through SummaryError on the next render, and OnSuccess is
 * raised only when the server reports success.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Components.Shared.Components.Inputs;
using Drarotor.RetailService.Mobile.Domain.Authorization;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Components.Classes;

namespace Drarotor.RetailService.Mobile.Components.Pages.AccountsInfo
{
	/// <summary>
	/// The parent supplies Phone and the OnSuccess and OnClose callbacks, and the framework injects
	/// the services before the first render.
	/// </summary>
	public class ChangePassword : ComponentBase
	{
		[Inject]
		protected INotifierService NotifierService { get; set; }

		[Inject]
		private HttpClient HttpClient { get; set; }

		[Inject]
		protected IStateManager StateManager { get; set; }

		[Parameter]
		public string Phone { get; set; }

		[Parameter]
		public EventCallback OnSuccess { get; set; }

		[Parameter]
		public EventCallback OnClose { get; set; }


		/// <summary>
		/// These hold the raw text typed into the four inputs and start null. Passwords are trimmed
		/// only when the request is built, so the disabled check below sees untrimmed text.
		/// </summary>
		private string _login;
		private string _oldPassword;
		private string _newPassword;
		private string _confirmNewPassword;

		private bool _isSuccess;

		/// <summary>
		/// Maps a field name to its list of messages, and is rendered by SummaryError whenever it
		/// is non-empty. It is either cleared and refilled here, or replaced wholesale by the
		/// server's dictionary on a failed response.
		/// </summary>
		private Dictionary<string, List<string>> _errors = new Dictionary<string, List<string>>();

		/// <summary>
		/// _hasAccess chooses between the form and a no-access panel. _isload feeds the submit
		/// button's disabled attribute, and it starts true because all four fields start null.
		/// </summary>
		private bool _hasAccess = true;
		private bool _isload = true;


		private async Task _changePassword()
		{
			// Cleared first so that messages from a previous attempt don't linger and the Add
			// calls below don't hit an existing key.
			_errors.Clear();

			// A new client is built on each call over the injected HttpClient.
			AccountClient accountClient = new AccountClient(this.HttpClient);

			try
			{
				NotifierService.ShowLoader();

				// The request is passed as a delegate for ExecApi to run. ?.Trim() keeps a
				// never-touched password null instead of throwing, and the login is sent as typed.
				ApiProxyResponse<CommandResponse> response = await StateManager.ExecApi(
					() => accountClient.ChangePasswordAsync(
						new ChangePasswordDto
						{
							Login = this._login,
							OldPassword = this._oldPassword?.Trim(),
							NewPassword = this._newPassword?.Trim(),
							ConfirmPassword = this._confirmNewPassword?.Trim(),
							PhoneNumber = this.Phone
						}
					)
				);

				// A null response, or one with no Item, counts as failure and gets a generic
				// summary message. When Item is present, its IsSuccess decides the result.
				if (response?.Item != null)
				{
					this._isSuccess = response?.Item?.IsSuccess ?? false;
					if (!this._isSuccess)
					{
						// Replaces the dictionary object with the server's rather than merging
						// into it.
						this._errors = response.Item.Errors;
					}
				}
				else
				{
					this._isSuccess = false;
					this._errors.Add("summary", new List<string>() { "Ошибка при выполнении запроса" } );
				}

				// Успешно
				if (this._isSuccess == true)
				{
					if (this.OnSuccess.HasDelegate)
					{
						await this.OnSuccess.InvokeAsync();
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception marks failure and shows its message under the Exception key,
				// including one thrown by the OnSuccess handler, since that call is inside the
				// try.
				this._isSuccess = false;
				this._errors.Add("Exception", new List<string>(1) { ex.Message });
			}
			finally
			{
				// Runs on every path, so the loader is hidden after success, failure or exception.
				NotifierService.HideLoader();
			}
		}


		private void _checkButtonState()
		{
			// True while any field is null or empty. For example, login "a", old "x", new "y" and
			// confirm "" gives true and keeps the button disabled. Whitespace-only text counts as
			// filled.
			this._isload = string.IsNullOrEmpty(this._login) || string.IsNullOrEmpty(this._oldPassword) || string.IsNullOrEmpty(this._newPassword) || string.IsNullOrEmpty(this._confirmNewPassword);
		}


		/// <summary>
		/// Each password handler receives text from PasswordInput's OnChanged, stores it and
		/// refreshes the button state. The login input does the same in its inline binder.
		/// </summary>
		private void _oldPasswordChanged(string text)
		{
			this._oldPassword = text;
			this._checkButtonState();
		}

		private void _newPasswordChanged(string text)
		{
			this._newPassword = text;
			this._checkButtonState();
		}

		private void _confirmNewPasswordChanged(string text)
		{
			this._confirmNewPassword = text;
			this._checkButtonState();
		}

		private async Task _onKeyUp(KeyboardEventArgs args)
		{
			// Only the login input goes through this key filter, because the PasswordInput fields
			// raise OnEnterPressed straight into _changePassword.
			if (args.Key == "Enter")
			{
				await this._changePassword();
			}
		}


		private async Task _closeClicked()
		{
			if (this.OnClose.HasDelegate)
			{
				await this.OnClose.InvokeAsync();
			}
		}


		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// Sequence numbers are fixed literals for each source position so that the renderer's
			// diff lines up across renders. The error block keeps 3 to 6 whether or not it is
			// emitted.
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "fade_in_on_appear");
			builder.AddMarkupContent(2, "<h4 class=\"align_center\">Смена пароля</h4>");

			if (this._errors.Count != 0)
			{
				builder.OpenElement(3, "div");
				builder.AddAttribute(4, "class", "indent");
				builder.OpenComponent<SummaryError>(5);
				builder.AddComponentParameter(6, "Errors", this._errors);
				builder.CloseComponent();
				builder.CloseElement();
			}

			if (this._hasAccess)
			{
				// Логин
				builder.OpenElement(7, "div");
				builder.AddAttribute(8, "class", "form_control indent");
				builder.AddMarkupContent(9, "<span class=\"input_header\">Логин</span>\r\n            ");
				builder.OpenElement(10, "input");
				builder.AddAttribute(11, "type", "text");
				builder.AddAttribute(12, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, this._onKeyUp));
				builder.AddAttribute(13, "autocomplete", "off");
				builder.AddAttribute(14, "value", BindConverter.FormatValue(this._login));
				// The binder writes the typed value into _login on each input event and rechecks
				// the button. SetUpdatesAttributeName tells the renderer that this handler updates
				// value, which keeps the diff in step with the browser's own edit.
				builder.AddAttribute(15, "oninput", EventCallback.Factory.CreateBinder(this, (string value) =>
				{
					this._login = value;
					this._checkButtonState();
					return Task.CompletedTask;
				}, this._login));
				builder.SetUpdatesAttributeName("value");
				// Closes the input first, then its wrapping div.
				builder.CloseElement();
				builder.CloseElement();
				builder.AddMarkupContent(16, "\r\n        ");

				// Старый пароль
				builder.OpenElement(17, "div");
				builder.AddAttribute(18, "class", "form_control indent");
				builder.AddMarkupContent(19, "<span class=\"input_header\">Старый пароль</span>\r\n            ");
				builder.OpenComponent<PasswordInput>(20);
				// The Func<Task> overload lets _changePassword ignore the KeyboardEventArgs.
				builder.AddComponentParameter(21, "OnEnterPressed", EventCallback.Factory.Create<KeyboardEventArgs>(this, this._changePassword));
				builder.AddComponentParameter(22, "OnChanged", EventCallback.Factory.Create<string>(this, this._oldPasswordChanged));
				builder.AddComponentParameter(23, "IsEyeButtonDisabled", true);
				builder.CloseComponent();
				builder.CloseElement();

				// Новый пароль
				builder.OpenElement(24, "div");
				builder.AddAttribute(25, "class", "form_control indent");
				builder.AddMarkupContent(26, "<span class=\"input_header\">Новый пароль</span>\r\n            ");
				builder.OpenComponent<PasswordInput>(27);
				builder.AddComponentParameter(28, "OnEnterPressed", EventCallback.Factory.Create<KeyboardEventArgs>(this, this._changePassword));
				builder.AddComponentParameter(29, "OnChanged", EventCallback.Factory.Create<string>(this, this._newPasswordChanged));
				builder.AddComponentParameter(30, "IsEyeButtonDisabled", true);
				builder.CloseComponent();
				builder.CloseElement();

				// Повтор пароля
				builder.OpenElement(31, "div");
				builder.AddAttribute(32, "class", "form_control indent");
				builder.AddMarkupContent(33, "<span class=\"input_header\">Повторите пароль</span>\r\n            ");
				builder.OpenComponent<PasswordInput>(34);
				builder.AddComponentParameter(35, "OnEnterPressed", EventCallback.Factory.Create<KeyboardEventArgs>(this, this._changePassword));
				builder.AddComponentParameter(36, "OnChanged", EventCallback.Factory.Create<string>(this, this._confirmNewPasswordChanged));
				builder.AddComponentParameter(37, "IsEyeButtonDisabled", true);
				builder.CloseComponent();
				builder.CloseElement();

				// Кнопки
				builder.OpenElement(38, "div");
				builder.AddAttribute(39, "class", "indent align_center");
				builder.OpenElement(40, "button");
				builder.AddAttribute(41, "class", "button_active form_control touch");
				// Stays disabled until every field is non-empty, as computed by _checkButtonState.
				builder.AddAttribute(42, "disabled", this._isload);
				builder.AddAttribute(43, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, this._changePassword));
				builder.AddMarkupContent(44, "Сменить");
				builder.CloseElement();
				builder.CloseElement();

				builder.OpenElement(45, "div");
				builder.AddAttribute(46, "class", "indent align_center");
				builder.OpenElement(47, "button");
				builder.AddAttribute(48, "class", "button form_control touch");
				builder.AddAttribute(49, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, this._closeClicked));
				builder.AddMarkupContent(50, "Закрыть");
				builder.CloseElement();
				builder.CloseElement();
			}
			else
			{
				// Shown in place of the whole form when _hasAccess is false.
				builder.AddMarkupContent(51, "<div class=\"indent content_body_small align_center panel_error\"><span>Нет доступа</span></div>");
			}

			// Closes the outer fade-in div that wraps the form or the panel.
			builder.CloseElement();
		}
	}
}
