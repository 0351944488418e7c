// Stand-in for the chain's API server: VaccinationCheckerClient route (the certificate register: the
// scanned link ends with the certificate number).
using System.Globalization;
using Drarotor.RetailService.Mobile.Domain.VaccinationChecker;

namespace RetailServiceApi.Routes;

public static class VaccinationCheckerRoutes
{
    public static void MapVaccinationChecker(this WebApplication app)
    {
        var api = app.MapGroup("api/VaccinationChecker");

        api.MapPost("GetCert", (GetVaccinationCertQuery q, StubState s) =>
        {
            var number = q.Url?.Split('?')[0].TrimEnd('/').Split('/').LastOrDefault()?.Trim();
            var cert = s.Certs.FirstOrDefault(c => !string.IsNullOrEmpty(number) && c.UnrzFull == number);
            if (cert == null)
            {
                return new VaccinationCheckerCert().Error("Сертификат не найден");
            }
            cert.CertIsValid = DateTime.ParseExact(cert.ExpiredAt, "dd.MM.yyyy", CultureInfo.InvariantCulture) >= DateTime.Today;
            return cert;
        });
    }
}
