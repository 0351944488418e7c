using Microsoft.AspNetCore.Components;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components;

/// <summary>
/// Изображение с увеличением по нажатию (1x, 2x, 3x, затем снова 1x); увеличенное прокручивается
/// </summary>
public partial class ImageWithZoom : ComponentBase
{
    private int _zoom = 1;
    private string _shownImage;

    /// <summary>
    /// Изображение строкой data:image/...;base64,...
    /// </summary>
    [Parameter]
    public string ImageBase64String { get; set; }

    protected override void OnParametersSet()
    {
        // A new image starts unzoomed.
        if (_shownImage != ImageBase64String)
        {
            _shownImage = ImageBase64String;
            _zoom = 1;
        }
    }

    private void _zoomIn()
    {
        _zoom = _zoom >= 3 ? 1 : _zoom + 1;
    }

    private void _reset()
    {
        _zoom = 1;
    }
}
