/*
 * Describes one stored file of a work: its source URL and physical path, name, extension, size in
 * bytes, content type and document type, plus whether processing succeeded and any messages.
 */
using Pelrovio.PS.Auto.Core.Enumeration.Works;
using System;

namespace Pelrovio.PS.Auto.Core.Dtos.Works
{
    public class URLDto
    {
        public Guid Id { get; set; }
        public bool ProcessIsSuccussed { get; set; }
        public string Messages { get; set; }
        public string SrcURL { get; set; } = string.Empty;
        public string PhysicalPath { get; set; } = string.Empty;
        public string FileName { get; set; } = string.Empty;
        public string FileExtension { get; set; } = string.Empty;
        public long FileSize { get; set; }
        public string ContentType { get; set; } = string.Empty;
        public DocumentTypeEnum DocumentType { get; set; }
    }
}
