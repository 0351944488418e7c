/*
 * Shows a contest's rating as a three-row table: the current value over the target, a coloured
 * progress bar, and a footnote with the last sync time beside the gap to first place. The Contest
 * setter computes all display strings and the bar's class and width, so BuildRenderTree only reads
 * cached fields.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Components.Pages.Contests;
using Drarotor.RetailService.Mobile.Domain.Contests;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components
{
    public class ContestProgressBar : ComponentBase
    {
        private ContestInfo _contest { get; set; }

        /// <summary>
        /// Values are recomputed only when a different object is assigned. A ContestInfo changed in
        /// place and passed again keeps its earlier strings.
        /// </summary>
        [Parameter]
        public ContestInfo Contest
        {
            get => _contest;
            set
            {

                if (!ReferenceEquals(value, _contest))
                {
                    _contest = value;
                    // The completion ratio is a decimal fraction, and a zero target leaves it at 0
                    // instead of dividing by zero. Example: TotalValue 75 and TargetValue 100 give
                    // 0.75.
                    var percentage = 0M;
                    if (_contest.TargetValue != 0)
                    {
                        percentage = _contest.TotalValue / _contest.TargetValue;
                    }

                    // The ratio goes to StyleHelpers with the arguments 1 and false. The class
                    // returned is appended to the progressbar div, and the width style is set on
                    // its inner div.
                    _progressClass = StyleHelpers.GetProgressBackgroundClass(percentage, 1, false);
                    _progressStyle = StyleHelpers.GetProgressBarWidth(percentage);
                    // Total and target are formatted per ContestType; the difference uses its own
                    // helper.
                    _totalValue = ContestHelper.GetValueByContestType(_contest.TotalValue, _contest.ContestType);
                    _differenceValue = ContestHelper.GetDifferenceValueByContestType(_contest.DifferenceValue, _contest.ContestType);
                    _targetValue = ContestHelper.GetValueByContestType(_contest.TargetValue, _contest.ContestType);
                }

            }
        }

        private string _progressClass;
        private string _progressStyle;
        private string _totalValue;
        private string _differenceValue;
        private string _targetValue;

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "table");
            __builder.AddAttribute(1, "class", "container list detail no_border");
            __builder.OpenElement(2, "tbody");
            __builder.OpenElement(3, "tr");
            // The asterisk links the rating label to the footnote in the last row.
            __builder.AddMarkupContent(4, "<td><small class>Рейтинг<i>*</i></small></td>\r\n            ");
            __builder.OpenElement(5, "td");
            __builder.AddAttribute(6, "class", "align_right");
            __builder.AddAttribute(7, "colspan", "2");
            __builder.OpenElement(8, "span");
            __builder.AddContent(9, _totalValue);
            __builder.CloseElement();
            __builder.AddMarkupContent(10, "\r\n                ");
            __builder.OpenElement(11, "small");
            __builder.AddAttribute(12, "class", "text_description");
            __builder.AddContent(13, "/ ");
            __builder.AddContent(14, _targetValue);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(15, "\r\n        ");
            __builder.OpenElement(16, "tr");
            __builder.AddAttribute(17, "class", "torow");
            __builder.OpenElement(18, "td");
            __builder.AddAttribute(19, "colspan", "3");
            __builder.OpenElement(20, "div");
            __builder.AddAttribute(21, "class", "progressbar " + _progressClass);
            __builder.OpenElement(22, "div");
            __builder.AddAttribute(23, "style", _progressStyle);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(24, "\r\n        ");
            __builder.OpenElement(25, "tr");
            __builder.AddAttribute(26, "class", "torow");
            __builder.OpenElement(27, "td");
            __builder.AddAttribute(28, "colspan", "2");
            __builder.OpenElement(29, "small");
            __builder.AddAttribute(30, "class", "text_description text_smallest");
            __builder.AddMarkupContent(31, "<i>*</i>до победы (на ");
            // The sync time is read through the Contest getter, which returns the same object as
            // _contest.
            __builder.AddContent(32, Contest.LastSyncDt.ToShortDateTimeString());
            __builder.AddContent(33, ")");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(34, "\r\n            ");
            __builder.OpenElement(35, "td");
            __builder.AddAttribute(36, "class", "align_right");
            __builder.OpenElement(37, "small");
            __builder.AddAttribute(38, "class", "text_description");
            // A positive DifferenceValue shows the formatted gap. Otherwise a zero TotalValue
            // shows the no-data text and any other total shows the leading text, so a contest with
            // total 0 and difference 0 reads as no data rather than as leading.
            __builder.AddContent(39, this._contest.DifferenceValue > 0 ? _differenceValue : this._contest.TotalValue == 0 ? "Нет данных" : "Вы в лидерах!");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }
    }
}
