/*
 * Builds NetworkRequest objects for the client's account, profile, inventory, commodity,
 * feature-config and debug endpoints. Each factory method picks a route, mostly by key from
 * NetworkService.Routes, along with an HTTP verb and an optional request body. It then passes them
 * to one of two protected CreateNetworkRequest helpers. The generic helper wraps the caller's
 * typed callback so the untyped result from NetworkRequest<T> is cast back to Response<T> before
 * delivery. Requests are only constructed here, and nothing in this class sends them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    public class NetworkRequestFactory
    {
        /// <summary>
        /// Resolved once from CommonServiceFactory, when the class is first initialized, and shared
        /// by this class and its subclasses through the protected static field.
        /// </summary>
        protected static readonly ISerializer Serializer = CommonServiceFactory.GetService<ISerializer>();

        #region Factory Methods

        internal NetworkRequest AuthorizePusher(PusherAuthRequest request, Action<Response<PusherAuthResponse>> callback)
        {
            return CreateNetworkRequest(NetworkService.Routes["pusher/authenticate"], HttpMethod.Post, request, callback, NetworkRequestPriority.High);
        }

        internal NetworkRequest AutoLogin(Action<Response<UserLoginResponse>> callback)
        {
            // Same route as Login, but a GET with no body, whereas Login POSTs the credentials.
            return CreateNetworkRequest(NetworkService.Routes["me/sessions"], HttpMethod.Get, null, callback, NetworkRequestPriority.High);
        }

        internal NetworkRequest Login(UserLoginRequest userLoginRequest, Action<Response<UserLoginResponse>> callback)
        {
            return CreateNetworkRequest(NetworkService.Routes["me/sessions"], HttpMethod.Post, userLoginRequest, callback, NetworkRequestPriority.High);
        }

        internal NetworkRequest GetRecoveryInfo(string secret, Action<Response<UserLoginResponse>> callback)
        {
            // Uri.EscapeDataString percent-encodes the value before it goes into the path, so
            // "a/b" becomes "a%2Fb" and cannot add a path segment or start a query. This route is
            // a literal string rather than a NetworkService.Routes lookup.
            var methodName = string.Format("account-recovery-info/{0}", Uri.EscapeDataString(secret));

            return CreateNetworkRequest(methodName, HttpMethod.Get, null, callback, NetworkRequestPriority.High);
        }

        internal NetworkRequest CreateAccount(UserCreateRequest userCreateRequest, Action<Response<UserLoginResponse>> callback)
        {
            return CreateNetworkRequest(NetworkService.Routes["users"], HttpMethod.Post, userCreateRequest, callback, NetworkRequestPriority.High);
        }

        internal NetworkRequest Open(OpenRequest openRequest, Action<Response<OpenResponse>> callback)
        {
            return CreateNetworkRequest(NetworkService.Routes["device/open"], HttpMethod.Post, openRequest, callback, NetworkRequestPriority.High);
        }

        internal NetworkRequest Update(UserUpdateRequest userUpdateRequest, Action<Response<UserUpdateResponse>> callback)
        {
            return CreateNetworkRequest(NetworkService.Routes["me/profile"], HttpMethod.Put, userUpdateRequest, callback, NetworkRequestPriority.High);
        }

        /// <summary>
        /// The Update overloads are chosen by request type. This one and the next take an untyped
        /// Action&lt;Response&gt;, so they go through the non-generic helper and no typed cast
        /// happens.
        /// </summary>
        internal NetworkRequest Update(GameCenterUpdateRequest updateRequest, Action<Response> callback)
        {
            return CreateNetworkRequest(NetworkService.Routes["me/profile/gamecenter"], HttpMethod.Post, updateRequest, callback, NetworkRequestPriority.High);
        }


        internal NetworkRequest Update(GooglePlayGamesRequest request, Action<Response> callBack)
        {
            return CreateNetworkRequest(NetworkService.Routes["me/googleplaygames"], HttpMethod.Post, request, callBack, NetworkRequestPriority.High);
        }

        internal NetworkRequest UpdatePicture(ImageUpload imageUpload, Action<Response<UserPicture>> callback)
        {
            return CreateNetworkRequest(NetworkService.Routes["me/picture"], HttpMethod.Put, imageUpload, callback, NetworkRequestPriority.High);
        }

        internal NetworkRequest RemovePicture(Action<Response> callback)
        {
            return CreateNetworkRequest(NetworkService.Routes["me/picture"], HttpMethod.Delete, null, callback, NetworkRequestPriority.High);
        }

        /// <summary>
        /// Unlike the account and profile methods, the inventory calls let the caller choose the
        /// priority, defaulting to High.
        /// </summary>
        internal NetworkRequest AdjustInventory(CommodityCreditRequest request, Action<Response<InventoryGetResponse>> callBack, NetworkRequestPriority priority = NetworkRequestPriority.High)
        {
            return CreateNetworkRequest(NetworkService.Routes["inventory/adjust"], HttpMethod.Post, request, callBack, priority);
        }

        internal NetworkRequest UpdateInventory(Action<Response<InventoryResponse>> callBack, NetworkRequestPriority priority = NetworkRequestPriority.High)
        {
            return CreateNetworkRequest(NetworkService.Routes["inventory/me/inventory"], HttpMethod.Get, null, callBack, priority);
        }

        internal NetworkRequest AllPossibleInventory(Action<Response<GetAllPossibleInventoryResponse>> callBack, NetworkRequestPriority priority = NetworkRequestPriority.High)
        {
            return CreateNetworkRequest(NetworkService.Routes["inventory/all-possible-inventory"], HttpMethod.Get, null, callBack, priority);
        }

        //Retrieve all of the possible commodities that a player can own.
        internal NetworkRequest CommodityManifest<T>(string version, Action<Response<CommodityManifestResponse<T>>> callBack, NetworkRequestPriority priority = NetworkRequestPriority.High) where  T : CommodityDto
        {
            // The version travels as a query parameter because this is a GET with a null body.
            var queryParams = new Dictionary<string, string>
            {
                { "version", version }
            };
            return CreateNetworkRequest(NetworkService.Routes["commodities/manifest"], HttpMethod.Get, null, callBack, priority, null, queryParams);
        }

        internal NetworkRequest RefreshFeatures(Action<Response<FeatureManifestResponse>> callback)
        {
            // Falls back to "-1" when no user is logged in, so the query always carries
            // sessionTokenUserId. The id is formatted with the invariant culture so the text does
            // not depend on device locale.
            var playerId = Singleton<UserService>.Instance.IsLoggedIn
                ? Singleton<UserService>.Instance.User.Id.ToString(CultureInfo.InvariantCulture)
                : "-1";

            var queryParams = new Dictionary<string, string>
            {
                {"sessionTokenUserId", playerId}
            };

            return CreateNetworkRequest(NetworkService.Routes["config/features"], HttpMethod.Get, null, callback, NetworkRequestPriority.High, null, queryParams);
        }

        internal NetworkRequest TestServerEvent(Action<Response> callBack, string channel = null, NetworkRequestPriority priority = NetworkRequestPriority.High)
        {
            // Stays null when no channel is given, so the request is built with no query
            // parameters at all.
            Dictionary<string, string> queryParams = null;
            if (channel != null)
            {
                queryParams = new Dictionary<string, string>
                {
                    { "channel", channel }
                };
            }
            // The body is an ImageUpload with a fixed three-byte stream, so the POST always
            // carries a non-empty payload.
            return CreateNetworkRequest(NetworkService.Routes["debug-menu/test-server-event"], HttpMethod.Post, new ImageUpload 
            {
                ImageStream = new byte[]{1,2,3}
            }, callBack, priority, null, queryParams);
        }

        #endregion

        /// <summary>
        /// Helper for endpoints whose callback takes a plain Response. It passes every argument
        /// straight to the NetworkRequest constructor.
        /// </summary>
        protected static NetworkRequest CreateNetworkRequest(string methodName, HttpMethod method, Request request, Action<Response> callback, NetworkRequestPriority priority = NetworkRequestPriority.High, Dictionary<string, string> headers = null, Dictionary<string, string> queryParams = null, bool obfuscated = false)
        {
            return new NetworkRequest(methodName, callback, method, request, priority, headers, queryParams, obfuscated);
        }

        protected static NetworkRequest CreateNetworkRequest<T>(string methodName, HttpMethod method, Request request, Action<Response<T>> callback, NetworkRequestPriority priority = NetworkRequestPriority.High, Dictionary<string, string> headers = null, Dictionary<string, string> queryParams = null, bool obfuscated = false) where T : new()
        {
            // NetworkRequest<T> hands this lambda an untyped object, and the lambda adapts it for
            // the caller's typed callback.
            return new NetworkRequest<T>(methodName, obj =>
                {
                    // A null callback makes the lambda do nothing, so a caller may pass null when
                    // it needs no result.
                    if (callback != null)
                    {
                        var response = obj as Response<T>;
                        // If obj is not a Response<T> but carries an Error, the error is rewrapped
                        // through Response.Failure<T> so the caller still sees it. If obj is null,
                        // or is another type with no Error, response stays null and the callback
                        // receives null.
                        if (response == null && obj != null && obj.Error != null)
                        {
                            response = Response.Failure<T>(obj.Error);
                        }
                        callback(response);
                    }
                }, method, request, priority, headers, queryParams, obfuscated);
        }
    }
}
