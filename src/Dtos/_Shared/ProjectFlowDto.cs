/*
 * Data shapes for project history: one entry per recorded change with the user's name, editor
 * role, description and time, and a request holding an Id and a Count.
 */
using System;

namespace Pelrovio.PS.Auto.Core.Dtos._Shared
{
    public class ProjectFlowDto
    {
        public Guid Id { get; set; }
        public string InsertUserFullName { get; set; }
        public string EditorRole { get; set; }
        public string Description { get; set; }
        public DateTime InsertTime { get; set; }
    }
    public class ProjectFlowRequestDto
    {
        public Guid Id { get; set; }
        public int Count { get; set; }

    }
}
