/*
 * The ids of the works chosen for a cart, starting as an empty list.
 */
namespace Pelrovio.PS.Auto.Core.Dtos.Carts;

public class InsertCartDto
{
    public List<Guid> WorkIds { get; set; } = [];
}
