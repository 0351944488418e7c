/*
 * MediatR request carrying one URL, answered with a VaccinationCheckerCert.
 */
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.VaccinationChecker
{
    public class GetVaccinationCertQuery : BaseRequest, IRequest<VaccinationCheckerCert>
    {
        public string Url { get; set; }
    }
}
