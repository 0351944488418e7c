// Stand-in for the chain's API server: LombardPartnerDocumentClient routes (photos of a pawn client's
// documents by document type: add, replace, delete while not yet in SAP, send to SAP).
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.LombardPartnerDocuments.Constants;
using Drarotor.RetailService.Mobile.Domain.LombardPartnerDocuments.Models;

namespace RetailServiceApi.Routes;

public static class LombardPartnerDocumentRoutes
{
    public static void MapLombardPartnerDocument(this WebApplication app)
    {
        var api = app.MapGroup("api/LombardPartnerDocument");

        api.MapPost("GetList", (GetPartnerDocumentsQuery q, StubState s) =>
        {
            var partner = s.Partners.FirstOrDefault(p => p.PartnerFullCode == q.PartnerFullCode?.Trim());
            if (partner == null)
            {
                return new PartnerFileResponse().Error("Клиент не найден");
            }
            partner.Documents.ForEach(d => d.PhotoFileString = s.GetFile(d.FileId)?.Bytes.ToBase64String());
            return new PartnerFileResponse
            {
                PartnerFullCode = partner.PartnerFullCode,
                PartnerCode = partner.PartnerCode,
                FullName = partner.FullName,
                BusinessCode = partner.BusinessCode,
                BusinessName = LPDConstants.LombardPartnerBusinessUnits.GetValueOrDefault(partner.BusinessCode ?? string.Empty),
                Phone = partner.Phone,
                Data = LPDConstants.LombardPartnerDocumentsType.Keys.ToDictionary(type => type, type => partner.Documents.Where(d => d.DocumentType == type).ToList())
            };
        });

        api.MapPost("AddDocuments", (AddPartnerDocumentCommand c, StubState s) =>
        {
            var result = new CommandResponse();
            var partner = s.Partners.FirstOrDefault(p => p.PartnerFullCode == c.PartnerFullCode?.Trim());
            var files = c.Files ?? new List<PartnerUploadFile>();
            if (partner == null || files.Count == 0)
            {
                return result.Error(partner == null ? "Клиент не найден" : "Добавьте фотографию документа");
            }
            foreach (var file in files)
            {
                var error = Helpers.PhotoError(file.Bytes) ?? (LPDConstants.LombardPartnerDocumentsType.ContainsKey(file.DocumentType) ? null : "Неизвестный тип документа");
                if (error != null)
                {
                    result.SetSummaryError(error);
                }
            }
            if (result.IsSuccess)
            {
                partner.Documents.AddRange(files.Select(f => new PartnerDocumentFile
                {
                    Id = s.NextId(),
                    FileId = s.AddFile(f.FileName, f.Bytes).Id,
                    DocumentType = f.DocumentType,
                    IsSentToSap = false
                }));
            }
            return result;
        });

        api.MapPost("ReplaceDocument", (ReplacePartnerDocumentCommand c, StubState s) =>
        {
            var result = new CommandResponse();
            var document = _unsent(s, c.LombardPartnerDocumentId, result);
            if (document != null && Helpers.PhotoError(c.File?.Bytes) is { } error)
            {
                result.SetSummaryError(error);
            }
            else if (document != null)
            {
                document.FileId = s.AddFile(c.File.FileName, c.File.Bytes).Id;
            }
            return result;
        });

        api.MapPost("DeleteDocument", (DeletePartnerDocumentCommand c, StubState s) =>
        {
            var result = new CommandResponse();
            var document = _unsent(s, c.LombardPartnerDocumentId, result);
            if (document != null)
            {
                s.Partners.First(p => p.Documents.Contains(document)).Documents.Remove(document);
            }
            return result;
        });

        api.MapPost("SendToSapDocument", (SendToSapPartnerDocumentCommand c, StubState s) =>
        {
            var result = new CommandResponse();
            var document = _unsent(s, c.File?.Id ?? 0, result);
            if (document != null)
            {
                document.IsSentToSap = true;
                var partner = s.Partners.First(p => p.Documents.Contains(document));
                Console.WriteLine($"SAP: document {LPDConstants.LombardPartnerDocumentsType[document.DocumentType]} of client {partner.PartnerFullCode} received");
            }
            return result;
        });
    }

    static PartnerDocumentFile _unsent(StubState s, int id, BaseError errors)
    {
        var document = s.Partners.SelectMany(p => p.Documents).FirstOrDefault(d => d.Id == id);
        if (document == null || document.IsSentToSap == true)
        {
            errors.SetSummaryError(document == null ? "Документ не найден" : "Документ уже отправлен в SAP");
            return null;
        }
        return document;
    }
}
