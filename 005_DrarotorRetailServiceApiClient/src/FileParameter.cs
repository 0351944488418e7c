namespace Drarotor.RetailService.Api.Client
{
    /// <summary>
    /// A file sent as a part of a multipart/form-data request.
    /// </summary>
    public class FileParameter
    {
        public FileParameter(Stream data)
            : this(data, null)
        {
        }

        public FileParameter(Stream data, string fileName)
        {
            Data = data;
            FileName = fileName;
        }

        public Stream Data { get; }

        public string FileName { get; }
    }
}
