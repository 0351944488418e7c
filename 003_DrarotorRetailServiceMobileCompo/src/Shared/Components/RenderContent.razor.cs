/*
 * Wrapper whose ShouldRender lets a parent gate re-rendering of its child content.
 */
using Microsoft.AspNetCore.Components;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components;
public partial class RenderContent : ComponentBase
{
	[Parameter]
	public RenderFragment ChildContent { get; set; }

    [Parameter]
    public string Name { get; set; }

    private bool _childRender = true;
    private bool _preventRender;
    public void StopChildRender()
    {
        _childRender = false;
    }
    public void StartChildRender()
    {
        _childRender = true;
    }

    public void PreventChildRender()
    {
        _preventRender = true;
    }

    /// <summary>
    /// A pending PreventChildRender skips exactly one render and is consumed here, taking
    /// precedence; otherwise the lasting Start/StopChildRender flag decides.
    /// </summary>
    protected override bool ShouldRender()
    {
        if (_preventRender)
        {
            _preventRender = false;
            return false;
        }
            
        return _childRender;
    }
}
