/*
 * Wraps the collection endpoints of the web service. Each public method builds a relative route
 * under Core/Collection, sets the authorization header when given a token, and sends the request
 * through one shared HttpClient. The status starts as InternalServerError and is replaced by the
 * real status once a reply arrives. The body is parsed with Newtonsoft.Json only on a success
 * status, and every exception is caught and returned as an object carrying its message, so callers
 * never see an exception and must check HttpStatusCode and Messages. The base address is fixed at
 * construction, and the authorization header lives on the client, so every call on one instance
 * shares it.
 */
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.Library.Dtos.Response;
using Pelrovio.PS.Auto.Core.Dtos._Shared;
using Pelrovio.PS.Auto.Core.Dtos.Collections;
using Newtonsoft.Json;
using System.Net;
using System.Text;

namespace Pelrovio.PS.Auto.Core.Services.Collections
{
    public class CollectionService
    {
        /// <summary>
        /// Public and settable, and every method reads it on each call, so a replacement client
        /// must carry a base address that the relative Core/Collection routes can resolve against.
        /// </summary>
        public HttpClient _httpClient { get; set; }

        public CollectionService(string url)
        {
            this._httpClient = new HttpClient { BaseAddress = new Uri(url) };
        }

        /// <summary>
        /// Fetches one collection by id with GET. On success it returns the object parsed from the
        /// body; otherwise it returns a fresh ResponseDto with only the status set, or the
        /// exception message and status after a failure.
        /// </summary>
        public async Task<ResponseDto<CollectionDto>> GetItem(Guid id, string? token = null)
        {
            var result = new ResponseDto<CollectionDto>();
            // Declared outside the try so the catch can report it. It stays InternalServerError
            // when the request fails before any reply, such as a network error or timeout. It
            // holds the real status when the failure comes later, while reading or parsing the
            // body.
            var statusCode = HttpStatusCode.InternalServerError;
            try
            {
                var url = $"Core/Collection/GetItem/{id}";
                // A null or empty token leaves the header as it is, so a value set by an earlier
                // call on this instance is sent again.
                if (!string.IsNullOrEmpty(token))
                {
                    // Parsed as "scheme parameter", so a prefix such as "Bearer " is kept apart from
                    // the token and a bare token becomes the scheme. A string that does not parse
                    // throws before any request is sent, and the catch returns that with
                    // InternalServerError.
                    this._httpClient.DefaultRequestHeaders.Authorization = System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
                }
                var response = await _httpClient.GetAsync(url);
                statusCode = response.StatusCode;
                result.HttpStatusCode = statusCode;
                if (response.IsSuccessStatusCode)
                {
                    var jsonResponse = await response.Content.ReadAsStringAsync();
                    // The parsed object replaces result entirely, so the returned status and
                    // messages are whatever the body carries, not the status set just above. If
                    // the body is the JSON literal null, DeserializeObject returns null and the
                    // throw goes to the catch, which returns this message with the real success
                    // status, for example 200.
                    result = JsonConvert.DeserializeObject<ResponseDto<CollectionDto>>(jsonResponse) ?? throw new Exception("response is empty");
                    return result;
                }
                else
                {
                    // Non-success replies such as 404 or 401 are returned without reading the
                    // body, so any error text the service sent does not reach Messages.
                    result.HttpStatusCode = response.StatusCode;
                    return result;
                }

            }
            catch (Exception ex)
            {
                // Replaces any existing message list with a single entry holding this exception's
                // message.
                result.Messages = new List<string> { ex.Message };
                result.HttpStatusCode = statusCode;
                return result;
            }
        }

        /// <summary>
        /// Deletes by id with HTTP DELETE. The reply carries no payload; the caller reads only the
        /// status and messages, which follow the same success, non-success and exception paths as
        /// GetItem.
        /// </summary>
        public async Task<ResponseDto> Delete(Guid id, string? token = null)
        {
            var result = new ResponseDto();
            var statusCode = HttpStatusCode.InternalServerError;
            try
            {
                var url = $"Core/Collection/Delete/{id}";
                if (!string.IsNullOrEmpty(token))
                {
                    this._httpClient.DefaultRequestHeaders.Authorization = System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
                }
                var response = await _httpClient.DeleteAsync(url);
                statusCode = response.StatusCode;
                result.HttpStatusCode = statusCode;
                if (response.IsSuccessStatusCode)
                {
                    var jsonResponse = await response.Content.ReadAsStringAsync();
                    result = JsonConvert.DeserializeObject<ResponseDto>(jsonResponse) ?? throw new Exception("response is empty");
                    return result;
                }
                else
                {
                    result.HttpStatusCode = response.StatusCode;
                    return result;
                }

            }
            catch (Exception ex)
            {
                result.Messages = new List<string> { ex.Message };
                result.HttpStatusCode = statusCode;
                return result;
            }
        }



        /// <summary>
        /// Sends the paging and search request as a JSON POST rather than as query parameters, and
        /// returns one page of collections. On failure it returns a fresh PaginatedItemsDto with
        /// only HttpStatusCode set, plus Messages after an exception.
        /// </summary>
        public async Task<PaginatedItemsDto<CollectionDto>> GetList(PaginationRequestDto<CollectionSearchDto> paginationRequestDto, string? token = null)
        {
            var result = new PaginatedItemsDto<CollectionDto>();
            var statusCode = HttpStatusCode.InternalServerError;
            try
            {
                var url = "Core/Collection/GetList";
                if (!string.IsNullOrEmpty(token))
                {
                    this._httpClient.DefaultRequestHeaders.Authorization = System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
                }
                // With Newtonsoft default settings, property names are written as declared and
                // null members are included, so unset search criteria are sent as JSON null.
                var jsonData = JsonConvert.SerializeObject(paginationRequestDto);
                // Tells the service to bind the body as UTF-8 JSON; Insert, Update and GetWorkFlow
                // send their bodies the same way.
                var content = new StringContent(jsonData, Encoding.UTF8, "application/json");
                var response = await _httpClient.PostAsync(url, content);
                statusCode = response.StatusCode;
                result.HttpStatusCode = statusCode;
                if (response.IsSuccessStatusCode)
                {
                    var jsonResponse = await response.Content.ReadAsStringAsync();
                    result = JsonConvert.DeserializeObject<PaginatedItemsDto<CollectionDto>>(jsonResponse) ?? throw new Exception("response is empty");
                    return result;
                }
                else
                {
                    result.HttpStatusCode = response.StatusCode;
                    return result;
                }

            }
            catch (Exception ex)
            {
                result.Messages = new List<string> { ex.Message };
                result.HttpStatusCode = statusCode;
                return result;
            }
        }
        /// <summary>
        /// Posts a new collection as JSON exactly as given. InsertCollectionDto.Validate is not
        /// called here, so callers who want bad input rejected before sending must run it first.
        /// </summary>
        public async Task<ResponseDto> Insert(InsertCollectionDto insertCollectionDto, string? token = null)
        {
            var result = new ResponseDto();
            var statusCode = HttpStatusCode.InternalServerError;
            try
            {
                var url = "Core/Collection/Insert";
                if (!string.IsNullOrEmpty(token))
                {
                    this._httpClient.DefaultRequestHeaders.Authorization = System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
                }
                var jsonData = JsonConvert.SerializeObject(insertCollectionDto);
                var content = new StringContent(jsonData, Encoding.UTF8, "application/json");
                var response = await _httpClient.PostAsync(url, content);
                statusCode = response.StatusCode;
                result.HttpStatusCode = statusCode;
                if (response.IsSuccessStatusCode)
                {
                    var jsonResponse = await response.Content.ReadAsStringAsync();
                    result = JsonConvert.DeserializeObject<ResponseDto>(jsonResponse) ?? throw new Exception("response is empty");
                    return result;
                }
                else
                {
                    result.HttpStatusCode = response.StatusCode;
                    return result;
                }

            }
            catch (Exception ex)
            {
                result.Messages = new List<string> { ex.Message };
                result.HttpStatusCode = statusCode;
                return result;
            }
        }

        /// <summary>
        /// Same flow as Insert but sent with PUT. The route carries no id, so whatever identifies
        /// the collection to change must travel in the serialized body.
        /// </summary>
        public async Task<ResponseDto> Update(UpdateCollectionDto updateCollectionDto, string? token = null)
        {
            var result = new ResponseDto();
            var statusCode = HttpStatusCode.InternalServerError;
            try
            {
                var url = "Core/Collection/Update";
                if (!string.IsNullOrEmpty(token))
                {
                    this._httpClient.DefaultRequestHeaders.Authorization = System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
                }
                var jsonData = JsonConvert.SerializeObject(updateCollectionDto);
                var content = new StringContent(jsonData, Encoding.UTF8, "application/json");
                var response = await _httpClient.PutAsync(url, content);
                statusCode = response.StatusCode;
                result.HttpStatusCode = statusCode;
                if (response.IsSuccessStatusCode)
                {
                    var jsonResponse = await response.Content.ReadAsStringAsync();
                    result = JsonConvert.DeserializeObject<ResponseDto>(jsonResponse) ?? throw new Exception("response is empty");
                    return result;
                }
                else
                {
                    result.HttpStatusCode = response.StatusCode;
                    return result;
                }

            }
            catch (Exception ex)
            {
                result.Messages = new List<string> { ex.Message };
                result.HttpStatusCode = statusCode;
                return result;
            }
        }

        /// <summary>
        /// Reads change history by posting the request's Id and Count as JSON. On success the list
        /// of WorkFlowDto entries comes back inside the response object.
        /// </summary>
        public async Task<ResponseDto<List<WorkFlowDto>>> GetWorkFlow(WorkFlowRequestDto workFlowRequestDto, string? token = null)
        {
            var result = new ResponseDto<List<WorkFlowDto>>();
            var statusCode = HttpStatusCode.InternalServerError;
            try
            {
                var url = "Core/Collection/GetWorkFlow";
                if (!string.IsNullOrEmpty(token))
                {
                    this._httpClient.DefaultRequestHeaders.Authorization = System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
                }
                var jsonData = JsonConvert.SerializeObject(workFlowRequestDto);
                var content = new StringContent(jsonData, Encoding.UTF8, "application/json");
                var response = await _httpClient.PostAsync(url, content);
                statusCode = response.StatusCode;
                result.HttpStatusCode = statusCode;
                if (response.IsSuccessStatusCode)
                {
                    var jsonResponse = await response.Content.ReadAsStringAsync();
                    result = JsonConvert.DeserializeObject<ResponseDto<List<WorkFlowDto>>>(jsonResponse) ?? throw new Exception("response is empty");
                    return result;
                }
                else
                {
                    result.HttpStatusCode = response.StatusCode;
                    return result;
                }
            }
            catch (Exception ex)
            {
                result.Messages = new List<string> { ex.Message };
                result.HttpStatusCode = statusCode;
                return result;
            }
        }

        /// <summary>
        /// Asks the service whether the photographer has any collection. After a non-success reply
        /// or an exception the object is freshly created, so any bool it holds is the default
        /// false; check HttpStatusCode before trusting a false answer.
        /// </summary>
        public async Task<ResponseDto<bool>> PhotographerHasCollection(Guid photographerId, string? token = null)
        {
            var result = new ResponseDto<bool>();
            var statusCode = HttpStatusCode.InternalServerError;
            try
            {
                var url = $"Core/Collection/PhotographerHasCollection/{photographerId}";
                if (!string.IsNullOrEmpty(token))
                {
                    this._httpClient.DefaultRequestHeaders.Authorization = System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
                }
                var response = await _httpClient.GetAsync(url);
                statusCode = response.StatusCode;
                result.HttpStatusCode = statusCode;
                if (response.IsSuccessStatusCode)
                {
                    var jsonResponse = await response.Content.ReadAsStringAsync();
                    result = JsonConvert.DeserializeObject<ResponseDto<bool>>(jsonResponse) ?? throw new Exception("response is empty");
                    return result;
                }
                else
                {
                    result.HttpStatusCode = response.StatusCode;
                    return result;
                }
            }
            catch (Exception ex)
            {
                result.Messages = new List<string> { ex.Message };
                result.HttpStatusCode = statusCode;
                return result;
            }
        }
        /// <summary>
        /// Same check keyed by owner id. A non-success reply or an exception also returns the
        /// default false, so read the status first.
        /// </summary>
        public async Task<ResponseDto<bool>> OwnerHasCollection(Guid ownerId, string? token = null)
        {
            var result = new ResponseDto<bool>();
            var statusCode = HttpStatusCode.InternalServerError;
            try
            {
                var url = $"Core/Collection/OwnerHasCollection/{ownerId}";
                if (!string.IsNullOrEmpty(token))
                {
                    this._httpClient.DefaultRequestHeaders.Authorization = System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
                }
                var response = await _httpClient.GetAsync(url);
                statusCode = response.StatusCode;
                result.HttpStatusCode = statusCode;
                if (response.IsSuccessStatusCode)
                {
                    var jsonResponse = await response.Content.ReadAsStringAsync();
                    result = JsonConvert.DeserializeObject<ResponseDto<bool>>(jsonResponse) ?? throw new Exception("response is empty");
                    return result;
                }
                else
                {
                    result.HttpStatusCode = response.StatusCode;
                    return result;
                }
            }
            catch (Exception ex)
            {
                result.Messages = new List<string> { ex.Message };
                result.HttpStatusCode = statusCode;
                return result;
            }
        }
    }
}
