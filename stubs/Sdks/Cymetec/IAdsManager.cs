// Stands in for the Cymetec platform SDK's IAdsManager, the interface of a platform's ads back end (AdsManageriOS in
// the game implements it); nothing calls through the interface, so it declares no members.
namespace Cymetec
{
    public interface IAdsManager
    {
    }
}
