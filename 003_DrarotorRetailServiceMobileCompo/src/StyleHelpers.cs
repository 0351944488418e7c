using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Common.Domain.Contests;
using Drarotor.RetailService.Common.Domain.WorkerTask;

namespace Drarotor.RetailService.Mobile.Components;

/// <summary>
/// Вспомогательные классы для стилей на странице
/// </summary>
public static class StyleHelpers
{
    /// <summary>
    /// Отступ сверху
    /// </summary>
    public static int IndentTopValue { get; set; }

    /// <summary>
    /// Возвращает класс для контента в зависимости от состояния конкурса
    /// </summary>
    public static string GetClass(this ContestStateType type)
    {
        switch (type)
        {
            case ContestStateType.Archive:
                return "panel_success";
            case ContestStateType.ActiveCurrent:
                return "panel_in_progress";
            case ContestStateType.OnModeration:
                return "panel_process";
            default:
                return "panel_alt";
        }
    }
    
    /// <summary>
    /// Возвращает класс для контента в зависимости от статуса задачи
    /// </summary>
    public static string GetClass(this WorkerTaskStatusType type)
    {
        switch (type)
        {
            case WorkerTaskStatusType.Active:
                return "panel_process";
            case WorkerTaskStatusType.Overdue:
                return "panel_error";
            case WorkerTaskStatusType.Completed:
                return "panel_success";
            default:
                return "panel_in_progress";
        }
    }

    /// <summary>
    /// Возвращает класс фона для прогресс бара
    /// </summary>
    /// <param name="value">Значение</param>
    /// <param name="v1">Граница 1</param>
    /// <param name="v2">Гриница 2</param>
    /// <param name="isRevers">Флаг инверсии</param>
    public static string GetProgressBackgroundClass(this decimal value, decimal v1, decimal v2, bool isRevers = false)
    {
        // Below v1 the class is error, or success when reversed; v1 up to v2 is warning; v2 and
        // above is success, or error when reversed.
        var markClass = isRevers ? "progress_success" : "progress_error";
        // Assumes v1 <= v2; if v1 > v2 the warning band is empty and the result jumps straight
        // between the outer classes.
        if (value >= v1 && value < v2)
        {
            markClass = "progress_warning";
        }
        if (value >= v2)
        {
           markClass = isRevers ? "progress_error" : "progress_success";
        }
        return markClass;
    }
    
    /// <summary>
    /// Возвращает класс фона для прогресс бара на основании плана
    /// </summary>
    /// <param name="value">Значение</param>
    /// <param name="plan">План</param>
    /// <param name="isRevers">Флаг инверсии</param>
    public static string GetProgressBackgroundClass(this decimal value, decimal plan = 1, bool isRevers = false)
    {
        // Bounds are 90% and 99% of plan: with plan 200, values below 180 are error, 180 to under
        // 198 warning, 198 and up success.
        return GetProgressBackgroundClass(value, 0.9M * plan, 0.99M * plan, isRevers);
    }
    
    /// <summary>
    /// Возвращает класс текста прогресс бара
    /// </summary>
    /// <param name="value">Значенме</param>
    /// <param name="v1">Граница 1</param>
    /// <param name="v2">Граница 2</param>
    /// <param name="isRevers">Флаг инверсии</param>
    public static string GetProgressTextClass(this decimal value, decimal v1, decimal v2, bool isRevers = false)
    {
        // Same banding as the background class, using text_* classes.
        var markClass = isRevers ? "text_success" : "text_error";
        if (value >= v1 && value < v2)
        {
            markClass = "text_warning";
        }
        if (value >= v2)
        {
            markClass = isRevers ? "text_error" : "text_success";
        }
        return markClass;
    }
    
    /// <summary>
    /// Возвращает класс текста прогресс бара на основании плана
    /// </summary>
    /// <param name="value">Значенме</param>
    /// <param name="plan">План</param>
    /// <param name="isRevers">Флаг инверсии</param>
    public static string GetProgressTextClass(this decimal value, decimal plan, bool isRevers = false)
    {
        // Same 90% and 99% bounds as the background variant.
        return GetProgressTextClass(value, 0.9M * plan, 0.99M * plan, isRevers);
    }
    
    /// <summary>
    /// Возвращает стиль ширины прогресс бара
    /// </summary>
    /// <param name="value">Значенме</param>
    public static string GetProgressBarWidth(this decimal value)
    {
        // Value is a fraction of 1; anything under 0.05, including negatives, is drawn at 5% so
        // the bar stays visible. Values above 1 are not capped: 1.25 gives width:125%.
        if (value < 0.05M)
        {
            value = 0.05M;
        }
        // N0 rounds to whole percent and uses the current culture, so large values may gain group
        // separators.
        return $"width:{(value * 100).ToString("N0")}%;";
    }

    /// <summary>
    /// Возвращает отступ сверху для контента страниц в зависимости от платформы
    /// </summary>
    public static int GetPlatformIndentTopValue(this PlatformType platformType)
    {
        var indentTop = 0;
        // Only the legacy MAUI app gets the shared IndentTopValue; every other platform gets 0.
        if (platformType == PlatformType.LegacyMauiApp)
        {
            indentTop = IndentTopValue;
        }

        return indentTop;
    }
}
