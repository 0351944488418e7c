/*
 * Holds the client profile fields that both the create and the edit client commands inherit;
 * BirthDate is nullable, so a missing birth date stays null, while Gender falls back to the enum
 * default.
 */
using Drarotor.RetailService.Common.Domain;
using System;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Commands
{
    public class RtomClientBaseCommand : BaseRequest
    {
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public DateTime? BirthDate { get; set; }
        public GenderType Gender { get; set; }
        public string CityName { get; set; }
        public string Email { get; set; }
        public string MobilePhone { get; set; }
        public string Friend { get; set; }
    }
}
