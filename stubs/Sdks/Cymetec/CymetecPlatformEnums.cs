// Stands in for the Cymetec platform SDK's enums: CymetecPlatformEnums.Gender and DangerousAndroidPermission.
namespace Cymetec
{
    public static class CymetecPlatformEnums
    {
        public enum Gender
        {
            Unknown,
            Male,
            Female
        }
    }

    public enum DangerousAndroidPermission
    {
        WRITE_EXTERNAL_STORAGE,
        POST_NOTIFICATIONS
    }
}
