using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Mobile.Components.Shared.Components.ShellComponent;

namespace Drarotor.RetailService.Mobile.Components;

/// <summary>
/// Базовый класс для страниц и вложенных компонентов ShellPage.
/// Без ShellComponent (страницы вне оболочки, например вход) навигация оболочки ничего не делает.
/// </summary>
public abstract class ShellPageItemBase : ComponentBase, IDisposable
{
    private bool _isRegistered;

    /// <summary>
    /// Оболочка навигации
    /// </summary>
    [CascadingParameter(Name = "ShellComponent")]
    public Drarotor.RetailService.Mobile.Components.Shared.Components.ShellComponent.ShellComponent ShellComponent { get; set; }

    /// <summary>
    /// Контейнер страницы в оболочке
    /// </summary>
    [CascadingParameter(Name = "ShellTabPageContainer")]
    internal ShellTabPageContainer ShellTabPageContainer { get; set; }

    /// <summary>
    /// Параметр страницы: из маршрута или из навигации оболочки
    /// </summary>
    [Parameter]
    public dynamic Param { get; set; }

    /// <summary>
    /// Можно ли вернуться назад в текущей закладке
    /// </summary>
    public bool CanGoBack => ShellComponent?.CanGoBack ?? false;

    /// <summary>
    /// Флаг показа нижней формы
    /// </summary>
    public bool ShowForm { get; set; }

    /// <summary>
    /// Флаг показа всплывающей формы
    /// </summary>
    public bool ShowPopUpForm { get; set; }

    /// <summary>
    /// Нажата кнопка назад
    /// </summary>
    public event Action OnGoBackClicked;

    public override Task SetParametersAsync(ParameterView parameters)
    {
        parameters.SetParameterProperties(this);

        // Страница, которую держит контейнер оболочки, берёт параметр из навигации оболочки.
        if (!_isRegistered && ShellComponent is not null && ShellTabPageContainer is not null)
        {
            _isRegistered = ShellTabPageContainer._addPage(this);
        }

        if (_isRegistered)
        {
            Param = ShellComponent._getParam(ShellTabPageContainer.TabRouteName, ShellTabPageContainer.RouteName);
        }

        return base.SetParametersAsync(ParameterView.Empty);
    }

    /// <summary>
    /// Возврат назад
    /// </summary>
    public void GoBack()
    {
        OnGoBackClicked?.Invoke();
        ShellComponent?.GoBack();
    }

    /// <summary>
    /// Переход на страницу текущей закладки
    /// </summary>
    public void GoTo(string pageRouteName, object param = null, bool replace = false)
    {
        ShellComponent?.GoTo(pageRouteName, param, replace);
    }

    public virtual void OpenForm()
    {
        ShowForm = true;
        StateHasChanged();
    }

    public virtual void CloseForm()
    {
        ShowForm = false;
        StateHasChanged();
    }

    public void OpenPopUpForm()
    {
        ShowPopUpForm = true;
        StateHasChanged();
    }

    public void ClosePopUpForm()
    {
        ShowPopUpForm = false;
        StateHasChanged();
    }

    /// <summary>
    /// Первый шаг возврата назад: открытая форма закрывается, и страница остаётся на месте.
    /// </summary>
    internal virtual bool _goBackFromComponent()
    {
        if (ShowPopUpForm)
        {
            ClosePopUpForm();
            return true;
        }
        if (ShowForm)
        {
            CloseForm();
            return true;
        }
        return false;
    }

    public virtual void Dispose()
    {
        if (_isRegistered)
        {
            ShellTabPageContainer._removePage(this);
            _isRegistered = false;
        }
    }
}
