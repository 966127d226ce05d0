/*
 * Data shapes for a Facebook Graph API album request: the endpoint and field selection, the album
 * and photo records returned, and cursor-based paging. Lowercase field names mirror the response
 * keys. Each time string is exposed through a property that parses it to UTC and falls back to
 * NetworkService.ApproximateServerTime when parsing fails.
 */
using System;
using System.Collections.Generic;
using TorneVik.Client.Services;

namespace FacebookAlbumResponseDtos
{
    [Serializable]
    public class FacebookAlbumResponseDto
    {
        public static readonly string AlbumQueryEndpoint = "me/albums";
        /// <summary>
        /// Nested field syntax asks for each album's photos, with their created time, picture and
        /// source, in the same response.
        /// </summary>
        public static readonly Dictionary<string, string> AlbumQueryParameters = new Dictionary<string, string>
        {
            { "fields", "updated_time,photos{created_time,picture,source},count,name,cover_photo" }
        };

        public FacebookAlbumDto[] data;
        public FacebookPagingDto paging;
        public string Error;

        /// <summary>
        /// True for a missing or zero-length data array.
        /// </summary>
        public bool Empty
        {
            get { return data == null || data.Length == 0; }
        }
    }

    [Serializable]
    public class FacebookAlbumDto
    {
        public string name = string.Empty;
        public string id = string.Empty;
        public FacebookPhotosDto photos;
        public int count;
        public FacebookCoverPhotoDto cover_photo;
        public string updated_time;

        /// <summary>
        /// TryParse fails on null or malformed text, and both cases fall back to the approximate
        /// server time; a parsed value without an offset is treated as local time before conversion
        /// to UTC.
        /// </summary>
        public DateTime UpdatedTime
        {
            get
            {
                DateTime updatedTime;
                if (DateTime.TryParse(updated_time, out updatedTime))
                {
                    return updatedTime.ToUniversalTime();
                }
                return NetworkService.ApproximateServerTime;
            }
        }
    }

    [Serializable]
    public class FacebookCoverPhotoDto
    {
        public string id;
        public string created_time;

        /// <summary>
        /// Same parse-or-fallback rule as FacebookAlbumDto.UpdatedTime.
        /// </summary>
        public DateTime CreatedTime
        {
            get
            {
                DateTime createdTime;
                if (DateTime.TryParse(created_time, out createdTime))
                {
                    return createdTime.ToUniversalTime();
                }
                return NetworkService.ApproximateServerTime;
            }
        }
    }

    [Serializable]
    public class FacebookPhotosDto
    {
        public FacebookPhotoDto[] data;
        public FacebookPagingDto paging;
    }

    [Serializable]
    public class FacebookPhotoDto
    {
        public string picture;
        public string source;
        //Note: the cover_photo id isn't technically a photo id, but it appears to work just fine,  
        //      so it is mapped to an id field so we dont have to rewrite code
        public string id;
        public string created_time;

        /// <summary>
        /// Same parse-or-fallback rule as FacebookAlbumDto.UpdatedTime.
        /// </summary>
        public DateTime CreatedTime
        {
            get
            {
                DateTime createdTime;
                if (DateTime.TryParse(created_time, out createdTime))
                {
                    return createdTime.ToUniversalTime();
                }
                return NetworkService.ApproximateServerTime;
            }
        }
    }

    [Serializable]
    public class FacebookPagingDto
    {
        /// <summary>
        /// Cursors marking the previous and next page of results.
        /// </summary>
        public FacebookCursorsDto cursors;
    }

    [Serializable]
    public class FacebookCursorsDto
    {
        public string before;
        public string after;
    }
}
