/*
 * Stand-in for the maker's shared DTO library (Pelrovio.Library), which no registry serves: the
 * reply shape that every service call and every Validate() returns.
 */
using System.Net;

namespace Pelrovio.Library.Dtos.Response;

public class ResponseDto
{
    public HttpStatusCode HttpStatusCode { get; set; }
    public List<string> Messages { get; set; } = [];
}

public class ResponseDto<T> : ResponseDto
{
    public T? Data { get; set; }
}
