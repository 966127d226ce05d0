/*
 * Builds a user DTO from a string id and, when given, a profile dictionary keyed by
 * ProfileConstants names.
 */
using System.Collections.Generic;
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    public class Member : UserDto
    {
        public Member(string userId, IDictionary<string, object> userInfo)
        {
            // int.Parse throws on an id that is not numeric or is out of range.
            Id = int.Parse(userId);

            // With a null dictionary only Id is set. Each string cast throws InvalidCastException
            // if the stored value is not a string.
            if (userInfo != null)
            {
                Name = (string)userInfo[ProfileConstants.Name];
                DisplayName = (string)userInfo[ProfileConstants.DisplayName];
                UserPicture = new UserPicture
                {
                    Small = (string)userInfo[ProfileConstants.PictureSmall],
                    Medium = (string)userInfo[ProfileConstants.PictureMedium],
                    Large = (string)userInfo[ProfileConstants.PictureLarge],
                    XLarge = (string)userInfo[ProfileConstants.PictureXLarge],
                    XXLarge = (string)userInfo[ProfileConstants.PictureXXLarge]
                };
                // PlayerType has to arrive boxed as a long. It is unboxed to long, narrowed to
                // sbyte and then cast to the enum. A boxed int here throws InvalidCastException.
                PlayerType = (PlayerType)(sbyte)((long)userInfo[ProfileConstants.PlayerType]);
            }
        }
    }
}
