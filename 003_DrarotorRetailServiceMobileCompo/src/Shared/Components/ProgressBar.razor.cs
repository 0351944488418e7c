/*
 * Computes circle geometry for a circular progress indicator from Size and StrokeWidth, and turns
 * Progress, a percentage, into a stroke dash offset on each parameter update.
 */
using Microsoft.AspNetCore.Components;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components;

public partial class ProgressBar : ComponentBase
{
    [Parameter]
    public double Progress { get; set; }

    [Parameter]
    public int Size { get; set; } = 120;

    [Parameter]
    public int StrokeWidth { get; set; } = 4;

    [Parameter]
    public string Color1 { get; set; } = "#91b063";

    [Parameter]
    public string Color2 { get; set; } = "#74BF18";

    private double _radius;
    private double _circumference;
    private int _offset { get; set; }

    protected override void OnInitialized()
    {
        base.OnInitialized();

        // Size / 2 is integer division, so Size 121 still gives 60; with the defaults the radius
        // is 60 - 8 = 52. Computed only at initialization, so later Size or StrokeWidth changes
        // are not reflected.
        _radius = (Size / 2) - (StrokeWidth * 2);
        _circumference = _radius * 2 * Math.PI;
    }

    protected override void OnParametersSet()
    {
        base.OnParametersSet();

        // Dash offset equals the unfilled part of the circumference; with radius 52, 25% progress
        // gives about 245. Recomputed whenever parameters change.
        _offset = (int)(_circumference - Progress / 100 * _circumference);
    }
}
