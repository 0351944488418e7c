/*
 * One past password event: whether it was a change or a reset, and when it happened.
 */
using System;

namespace Drarotor.RetailService.Mobile.Domain.Authorization
{
    public class ChangePasswordHistory
    {
        public ChangePasswordType ChangePasswordType { get; set; }
        public DateTime Date { get; set; }
    }
}
