/*
 * Certificate check result; Attrs is a list of pairs, so order is kept and duplicate keys are
 * allowed.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.VaccinationChecker
{
    public class VaccinationCheckerCert : BaseResponse
    {
        public string ExpiredAt { get; set; }
        public bool CertIsValid { get; set; }
        public string UnrzFull { get; set; }
        public List<KeyValuePair<string, string>> Attrs { get; set; }
    }
}
