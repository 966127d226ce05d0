// Stands in for the Bugsnag crash-reporting SDK: there is no crash reporting here, so breadcrumbs are dropped.
public static class Bugsnag
{
    public static void LeaveBreadcrumb(string message)
    {
    }
}
