/*
 * Entry and request shapes for the history that CollectionService.GetWorkFlow posts and reads; an
 * entry has the same fields as ProjectFlowDto except Description.
 */
using System;

namespace Pelrovio.PS.Auto.Core.Dtos._Shared
{
    public class WorkFlowDto
    {
        public Guid Id { get; set; }
        public string InsertUserFullName { get; set; }
        public string EditorRole { get; set; }
        public DateTime InsertTime { get; set; }
    }
    public class WorkFlowRequestDto
    {
        public Guid Id { get; set; }
        public int Count { get; set; }
    }
}
