/*
 * Client for the work endpoints of the Core API, built on the same pattern as the project client:
 * a single HttpClient per instance and relative "Core/Work/..." paths. Each method sends the DTO
 * as JSON, or only an id in the path for GetItem and Delete. It returns the deserialized body on a
 * 2xx status and otherwise a locally built result with the status code. Exceptions are caught and
 * reported through Messages. Any token sets the client's default Authorization header, which later
 * calls on this instance keep sending.
 */
using System.Net;
using System.Text;
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.Library.Dtos.Response;
using Pelrovio.PS.Auto.Core.Dtos.Works;
using Pelrovio.PS.Auto.FileManager;
using Pelrovio.PS.Auto.FileManager.Services;
using Newtonsoft.Json;

namespace Pelrovio.PS.Auto.Core.Services.Works;

/// <summary>
/// None of the request methods throws; a failure shows up as a non-success HttpStatusCode, as a
/// message in Messages, or as both.
/// </summary>
public class WorkService
{
    /// <summary>
    /// Holds the BaseAddress that every relative path is resolved against; replacing it changes the
    /// target for all later calls.
    /// </summary>
    public HttpClient _httpClient { get; set; }
    /// <summary>
    /// Throws UriFormatException for a relative or malformed url. The base should end with "/" so
    /// that "Core/Work/..." is appended rather than replacing the last segment.
    /// </summary>
    public WorkService(string url)
    {
        _httpClient = new HttpClient { BaseAddress = new Uri(url) };
    }
    /// <summary>
    /// POSTs the new work as JSON; the server's ResponseDto is returned only on a 2xx status.
    /// </summary>
    public async Task<ResponseDto> Insert(InsertWorkDto insertWorkDto, string token = null)
    {
        var result = new ResponseDto();
        // Remains 500 if nothing is received, e.g. when the token fails to parse or the connection
        // fails.
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {

            var url = $"Core/Work/Insert";

            // Skipped for a null or empty token, in which case a header set by an earlier call is
            // reused.
            if (!string.IsNullOrEmpty(token))
            {
                // Parsed as "scheme parameter", so any prefix such as "Bearer " must already be
                // inside the token.
                _httpClient.DefaultRequestHeaders.Authorization = System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
            }
            var jsonData = JsonConvert.SerializeObject(insertWorkDto);
            var content = new StringContent(jsonData, Encoding.UTF8, "application/json");

            var response = await _httpClient.PostAsync(url, content);
            // Captured first so that a failure while reading or deserializing the body still
            // reports the real status code.
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                var jsonResponse = await response.Content.ReadAsStringAsync();
                // A "null" or empty body deserializes to null and triggers the throw, so the
                // caller then sees the success status plus the message "response is empty".
                result = JsonConvert.DeserializeObject<ResponseDto>(jsonResponse)
                         ?? throw new Exception("response is empty");
                return result;
            }

            // The body of a failed response is ignored, so the server's own error details are not
            // returned.
            result.HttpStatusCode = response.StatusCode;

            return result;
        }
        catch (Exception ex)
        {
            // Replaces Messages with the one exception message; the status is whatever was
            // captured before the failure.
            result.Messages = new List<string> { ex.Message };
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
    /// <summary>
    /// Sends the paging request, filters included, in a POST body and returns the page as
    /// PaginatedItemsDto&lt;WorkDto&gt;.
    /// </summary>
    public async Task<PaginatedItemsDto<WorkDto>> GetList(PaginationRequestDto<WorkSearchDto> paginationRequestDto, string token = null)
    {
        var result = new PaginatedItemsDto<WorkDto>();
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {

            var url = $"Core/Work/GetList";

            if (!string.IsNullOrEmpty(token))
            {
                _httpClient.DefaultRequestHeaders.Authorization = System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
            }
            var jsonData = JsonConvert.SerializeObject(paginationRequestDto);
            var content = new StringContent(jsonData, Encoding.UTF8, "application/json");

            var response = await _httpClient.PostAsync(url, content);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                var jsonResponse = await response.Content.ReadAsStringAsync();
                result = JsonConvert.DeserializeObject<PaginatedItemsDto<WorkDto>>(jsonResponse)
                         ?? throw new Exception("response is empty");
                return result;
            }

            result.HttpStatusCode = response.StatusCode;

            return result;
        }
        catch (Exception ex)
        {
            result.Messages = new List<string> { ex.Message };
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
    /// <summary>
    /// GET with no body; only the id is sent.
    /// </summary>
    public async Task<ResponseDto<WorkDto>> GetItem(Guid id, string token = null)
    {
        var result = new ResponseDto<WorkDto>();
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {

            // The Guid is written in its default form, e.g.
            // Core/Work/GetItem/3f2504e0-4f89-11d3-9a0c-0305e82c3301.
            var url = $"Core/Work/GetItem/{id}";

            if (!string.IsNullOrEmpty(token))
            {
                _httpClient.DefaultRequestHeaders.Authorization = System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
            }


            var response = await _httpClient.GetAsync(url);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                var jsonResponse = await response.Content.ReadAsStringAsync();
                result = JsonConvert.DeserializeObject<ResponseDto<WorkDto>>(jsonResponse)
                         ?? throw new Exception("response is empty");
                return result;
            }

            result.HttpStatusCode = response.StatusCode;

            return result;
        }
        catch (Exception ex)
        {
            result.Messages = new List<string> { ex.Message };
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
    /// <summary>
    /// Same flow as Insert but sent with PUT.
    /// </summary>
    public async Task<ResponseDto> Update(UpdateWorkDto updateWorkDto, string token = null)
    {
        var result = new ResponseDto();
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {

            var url = $"Core/Work/Update";

            if (!string.IsNullOrEmpty(token))
            {
                _httpClient.DefaultRequestHeaders.Authorization = System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
            }
            var jsonData = JsonConvert.SerializeObject(updateWorkDto);
            var content = new StringContent(jsonData, Encoding.UTF8, "application/json");

            var response = await _httpClient.PutAsync(url, content);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                var jsonResponse = await response.Content.ReadAsStringAsync();
                result = JsonConvert.DeserializeObject<ResponseDto>(jsonResponse)
                         ?? throw new Exception("response is empty");
                return result;
            }

            result.HttpStatusCode = response.StatusCode;

            return result;
        }
        catch (Exception ex)
        {
            result.Messages = new List<string> { ex.Message };
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
    /// <summary>
    /// Sends DELETE with the id in the path; even a successful reply needs a JSON body, or the
    /// empty-response message is returned.
    /// </summary>
    public async Task<ResponseDto> Delete(Guid id, string token = null)
    {
        var result = new ResponseDto();
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {

            var url = $"Core/Work/Delete/{id}";

            if (!string.IsNullOrEmpty(token))
            {
                _httpClient.DefaultRequestHeaders.Authorization = System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
            }


            var response = await _httpClient.DeleteAsync(url);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                var jsonResponse = await response.Content.ReadAsStringAsync();
                // Here, too, the returned object comes from the body, so its status field is
                // whatever the server serialized.
                result = JsonConvert.DeserializeObject<ResponseDto>(jsonResponse)
                         ?? throw new Exception("response is empty");
                return result;
            }

            result.HttpStatusCode = response.StatusCode;

            return result;
        }
        catch (Exception ex)
        {
            result.Messages = new List<string> { ex.Message };
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
}
