// Stand-in for the chain's API server: VideoLessonClient routes (training videos per store type, searched
// by caption, description and tags).
using Drarotor.RetailService.Mobile.Domain.VideoLessons;

namespace RetailServiceApi.Routes;

public static class VideoLessonRoutes
{
    public static void MapVideoLesson(this WebApplication app)
    {
        var api = app.MapGroup("api/VideoLesson");

        api.MapPost("GetItems", (GetVideoLessonsQuery q, StubState s) =>
        {
            var text = q.SearchString?.Trim() ?? string.Empty;
            var items = s.VideoLessons
                .Where(v => v.PurposeType == q.PurposeType)
                .Where(v => text.Length == 0 || $"{v.Caption} {v.Description} {v.Tags}".Contains(text, StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(v => v.CreateDt)
                .ToList();
            return new VideoLessonItems { TotalCount = items.Count, Items = items.Page(q.PageIndex, q.PageSize) };
        });

        api.MapPost("GetItemInfo", (GetVideoLessonInfoQuery q, StubState s) =>
            s.VideoLessons.FirstOrDefault(v => v.Id == q.Id) ?? new VideoLessonInfo().Error("Видеоурок не найден"));

        // The lesson page plays {base}Application/GetFileVideo/{VideoFileId}.mp4; every seeded lesson plays
        // the same blank one-second clip.
        app.MapGet("Application/GetFileVideo/{id:int}.mp4", (int id, StubState s) =>
            s.VideoLessons.Any(v => v.VideoFileId == id)
                ? Results.File(Path.Combine(AppContext.BaseDirectory, "blank.mp4"), "video/mp4", enableRangeProcessing: true)
                : Results.NotFound());
    }
}
