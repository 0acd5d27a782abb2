/*
 * Wraps the project endpoints of a remote Core API in typed async calls that share one HttpClient
 * per instance. Each method builds a relative path and sets the Authorization header when a token
 * is given. It sends the DTO as JSON, or no body for GetItem and Delete. On a 2xx status it swaps
 * its local result for the deserialized body. Other statuses return the local result holding only
 * the status code, and any exception is turned into a message in Messages instead of propagating.
 * The header goes on the client's defaults, so a token passed to one call stays in effect for
 * later calls on the same instance.
 */
using System.Net;
using System.Text;
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.Library.Dtos.Response;
using Pelrovio.PS.Auto.Core.Dtos._Shared;
using Pelrovio.PS.Auto.Core.Dtos.Projects;
using Pelrovio.PS.Auto.FileManager;
using Pelrovio.PS.Auto.FileManager.Services;
using Newtonsoft.Json;

namespace Pelrovio.PS.Auto.Core.Services.Projects;

/// <summary>
/// Every request method returns a result object instead of throwing, so callers check
/// HttpStatusCode and Messages rather than catching exceptions.
/// </summary>
public class ProjectService
{
    /// <summary>
    /// Public and settable, so a caller can replace the client; each request method reads it at
    /// call time and resolves its path against that client's BaseAddress.
    /// </summary>
    public HttpClient _httpClient { get; set; }
    /// <summary>
    /// The url must be absolute, or new Uri throws UriFormatException here, outside any catch.
    /// Relative paths resolve by standard URI rules: a base ending in "api/" yields
    /// ".../api/Core/Project/Insert", while one ending in "api" without the slash drops that last
    /// segment.
    /// </summary>
    public ProjectService(string url)
    {
        _httpClient = new HttpClient { BaseAddress = new Uri(url) };
    }
    /// <summary>
    /// POSTs the DTO; on success the returned ResponseDto is the server's body, otherwise it is the
    /// local one holding the status and, after an exception, its message.
    /// </summary>
    public async Task<ResponseDto> Insert(InsertProjectDto insertProjectDto, string token = null)
    {
        var result = new ResponseDto();
        // Stays 500 until a response arrives, so a failure before that, such as a malformed token,
        // a network error or a timeout, is reported as InternalServerError.
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {

            var url = $"Core/Project/Insert";

            // With a null or empty token the header is left untouched, so whatever an earlier call
            // on this instance set is sent again.
            if (!string.IsNullOrEmpty(token))
            {
                // Parsed as "scheme parameter", so the token must already hold any prefix the
                // server expects, such as "Bearer ".
                _httpClient.DefaultRequestHeaders.Authorization = System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
            }
            // Newtonsoft serializes with its default settings; StringContent then labels the body
            // "application/json; charset=utf-8".
            var jsonData = JsonConvert.SerializeObject(insertProjectDto);
            var content = new StringContent(jsonData, Encoding.UTF8, "application/json");

            var response = await _httpClient.PostAsync(url, content);
            // Updated before the body is read so that if reading or deserializing throws, the
            // catch reports the real status, e.g. 200, instead of 500.
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                var jsonResponse = await response.Content.ReadAsStringAsync();
                // A body of "null" or an empty string deserializes to null and hits the throw.
                // Because the throw comes before the assignment, the catch still works on the
                // initial object. On success the returned object is the deserialized one, so its
                // HttpStatusCode is whatever deserialization fills in, not the value set above.
                result = JsonConvert.DeserializeObject<ResponseDto>(jsonResponse)
                         ?? throw new Exception("response is empty");
                return result;
            }

            // Non-2xx path: the body is never read, so any error text from the server does not
            // reach Messages.
            result.HttpStatusCode = response.StatusCode;

            return result;
        }
        catch (Exception ex)
        {
            // Replaces Messages with the single exception message; the method never rethrows.
            result.Messages = new List<string> { ex.Message };
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
    /// <summary>
    /// POSTs the pagination request, search criteria included, as JSON. PaginatedItemsDto also
    /// carries HttpStatusCode and Messages, so failures come back in the same shape as successes.
    /// </summary>
    public async Task<PaginatedItemsDto<ProjectDto>> GetList(PaginationRequestDto<ProjectSearchDto> paginationRequestDto, string token = null)
    {
        var result = new PaginatedItemsDto<ProjectDto>();
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {

            var url = $"Core/Project/GetList";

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
                result = JsonConvert.DeserializeObject<PaginatedItemsDto<ProjectDto>>(jsonResponse)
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
    /// Sends no body; the id goes into the path in Guid's default hyphenated format, e.g.
    /// Core/Project/GetItem/3f2504e0-4f89-11d3-9a0c-0305e82c3301.
    /// </summary>
    public async Task<ResponseDto<ProjectDto>> GetItem(Guid id, string token = null)
    {
        var result = new ResponseDto<ProjectDto>();
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {

            var url = $"Core/Project/GetItem/{id}";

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
                result = JsonConvert.DeserializeObject<ResponseDto<ProjectDto>>(jsonResponse)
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
    public async Task<ResponseDto> Update(UpdateProjectDto updateProjectDto, string token = null)
    {
        var result = new ResponseDto();
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {

            var url = $"Core/Project/Update";

            if (!string.IsNullOrEmpty(token))
            {
                _httpClient.DefaultRequestHeaders.Authorization = System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
            }
            var jsonData = JsonConvert.SerializeObject(updateProjectDto);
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
    /// DELETE with the id in the path and no body. A 2xx reply must still carry a JSON body: an
    /// empty one deserializes to null, and the method then returns the success status together with
    /// the "response is empty" message.
    /// </summary>
    public async Task<ResponseDto> Delete(Guid id, string token = null)
    {
        var result = new ResponseDto();
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {

            var url = $"Core/Project/Delete/{id}";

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
    /// PUTs the referral DTO, and the outcome comes back as a plain ResponseDto.
    /// </summary>
    public async Task<ResponseDto> Refer(ProjectReferralDto projectReferralDto, string token = null)
    {
        var result = new ResponseDto();
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {

            var url = $"Core/Project/Refer";

            if (!string.IsNullOrEmpty(token))
            {
                _httpClient.DefaultRequestHeaders.Authorization = System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
            }
            var jsonData = JsonConvert.SerializeObject(projectReferralDto);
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
    /// Same PUT flow as Update, aimed at the ChangeStatus endpoint with a ChangeStatusDto body.
    /// </summary>
    public async Task<ResponseDto> ChangeStatus(ChangeStatusDto changeStatusDto, string token = null)
    {
        var result = new ResponseDto();
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {

            var url = $"Core/Project/ChangeStatus";

            if (!string.IsNullOrEmpty(token))
            {
                _httpClient.DefaultRequestHeaders.Authorization = System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
            }
            var jsonData = JsonConvert.SerializeObject(changeStatusDto);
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
    /// Only fetches data yet uses POST, which lets the request DTO travel as a JSON body. The reply
    /// is a ResponseDto wrapping a list of ProjectFlowDto.
    /// </summary>
    public async Task<ResponseDto<List<ProjectFlowDto>>> GetWorkFlow(ProjectFlowRequestDto projectFlowRequestDto, string token = null)
    {
        var result = new ResponseDto<List<ProjectFlowDto>>();
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {

            var url = $"Core/Project/GetWorkFlow";

            if (!string.IsNullOrEmpty(token))
            {
                _httpClient.DefaultRequestHeaders.Authorization = System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
            }
            var jsonData = JsonConvert.SerializeObject(projectFlowRequestDto);
            var content = new StringContent(jsonData, Encoding.UTF8, "application/json");

            var response = await _httpClient.PostAsync(url, content);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                var jsonResponse = await response.Content.ReadAsStringAsync();
                result = JsonConvert.DeserializeObject<ResponseDto<List<ProjectFlowDto>>>(jsonResponse)
                         ?? throw new Exception("response is empty");
                return result;
            }

            result.HttpStatusCode = response.StatusCode;

            return result;
        }
        catch (Exception ex)
        {
            // As in the other methods, a failed deserialization leaves result as the locally
            // created object, so the caller gets no list from the server.
            result.Messages = new List<string> { ex.Message };
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
}
