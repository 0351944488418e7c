using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Mobile.Domain.VaccinationChecker;

namespace Drarotor.RetailService.Mobile.Components.Pages.VaccinationChecker;

/// <summary>
/// Результат проверки сертификата: действителен ли он, номер, срок и атрибуты
/// </summary>
public partial class Cert : ComponentBase
{
    [Parameter]
    public VaccinationCheckerCert CertItem { get; set; }
}
