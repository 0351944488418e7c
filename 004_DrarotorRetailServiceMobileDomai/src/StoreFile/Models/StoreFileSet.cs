/*
 * Listing result for store files: a flat list of file and directory items plus the root
 * directories. Both lists start empty rather than null, so callers can iterate or add to them at
 * once. A JSON null for either key would still replace the list with null.
 */
using System;
using System.Collections.Generic;

using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Mobile.Domain.StoreFile.Models
{
    public class StoreFileSet : BaseResponse
    {
        public List<StoreFileItemDto> Items { get; set; } = new List<StoreFileItemDto>();
        public List<StoreDirectoryDto> RootDirectories { get; set; } = new List<StoreDirectoryDto>();
    }

    public class StoreDirectoryDto
    {
        public string Name { get; set; }
        public bool HasChild { get; set; }
        public DateTime Created { get; set; }
    }

    public class StoreFileItemDto : BaseResponse
    {
        public string Name { get; set; }
        public DateTime Date { get; set; }
        public bool IsDirectory { get; set; }
        public string FullName { get; set; }
    }
}
