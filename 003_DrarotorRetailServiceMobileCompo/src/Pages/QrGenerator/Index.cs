/*
 * Renders text as a QR code. The code is built as SVG markup once on initialization from the
 * default text, then again on each text change. The current text and the markup are kept in fields
 * that the page reads.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

namespace Drarotor.RetailService.Mobile.Components.Pages.QrGenerator;

public partial class Index : ShellNavigationPageBase
{
    public EventCallback<string> TextChanged { get; set; }
    
    private string _qrCode = "текст для QRCode";
    string _imageGenerated = string.Empty;
    
    protected override void OnInitialized()
    {
        _generateQr(_qrCode);
        base.OnInitialized();
    }

    private void OnTextChanged(ChangeEventArgs e)
    {
        _generateQr(e.Value.ToString());
    }
    
    private void _generateQr(string text)
    {
        _qrCode = text;
        
        // Writes a QR code as SVG markup for the page to render; UTF-8 carries Cyrillic text.
        var barcodeWriter = new BarcodeWriterSvg
        {
            Format = BarcodeFormat.QR_CODE,
            Options = new QrCodeEncodingOptions { Width = 250, Height = 250, CharacterSet = "UTF-8" }
        };
        // Empty text skips encoding, so the previous SVG stays in place and clearing the input
        // keeps showing the last code.
        if (!string.IsNullOrEmpty(_qrCode))
        {
            _imageGenerated = barcodeWriter.Write(_qrCode).Content;
        }
    }
}
