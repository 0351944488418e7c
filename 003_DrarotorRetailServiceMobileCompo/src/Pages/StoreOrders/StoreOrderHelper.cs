/*
 * Static extension helpers for store order screens. They map an order status to the title shown
 * above its document number, check a UIN's length against a shared constant, and validate a
 * scanned safe-packet barcode. The barcode check runs in two stages: a character whitelist first,
 * then a length rule looked up for the given courier service.
 */
using System.Text.RegularExpressions;
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Enums;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;

namespace Drarotor.RetailService.Mobile.Components.Pages.StoreOrders;

public static class StoreOrderHelper
{
    /// <summary>
    /// Only Confirmed and Moved get a title; null and any other status give an empty string.
    /// </summary>
    public static string GetStatusMessageTitle(
    this StatusOrderEnum? status)
    {
        return status switch
        {
            StatusOrderEnum.Confirmed => "№ кассового чека",
            StatusOrderEnum.Moved => "№ накладной на перемещение",
            _ => ""
        };
    }

    /// <summary>
    /// Валидация IUIN
    /// </summary>
    public static bool IsIUinValid(this string uin)
    =>
        !string.IsNullOrEmpty(uin) &&
        uin?.Length == Constants.UinLength;

    public static bool TrySetPacket(
        StoreOrderConstantsDto storeOrderConstants,
        string text,
        string courierService,
        out string error)
    {
        error = string.Empty;
        bool isValid = false;

        // Валидация наличия штрихкода и цифр
        if (!Regex.IsMatch(text, @"^[~`!@#$%^&*()_+=[\]\{}|;':"",.\\/<>?a-zA-Z0-9-]+$"))
        {
            error = "Штрихкод должен содержать только цифры, латиницу и спец символы";
            return isValid;
        }

        // Валидация длины штрихкода с учетом переданного cnts
        isValid = true;

        if (storeOrderConstants.CourierServiceValues.TryGetValue(courierService, out DeliveryCourierDto? courier))
        {
            // A length of -1 means any barcode length is accepted for this courier.
            if (courier.ValidNumLenght == -1)
            {
                isValid = true;
            }
            else
            {
                // For example, with ValidNumLenght 12, only a 12-character barcode passes.
                isValid = text.Length == courier.ValidNumLenght;
                error = isValid ? string.Empty : $"Сосканируйте штрихкод сейфпакета для {courier.Name}";
            }
        }
        else
        {
            // A courier key missing from the constants fails even when the barcode is well formed.
            isValid = false;
            error = "Курьерская служба не назначена, попробуйте через 10 минут. Если ошибка повторится, создайте заявку через SD";
        }

        return isValid;
    }
}
