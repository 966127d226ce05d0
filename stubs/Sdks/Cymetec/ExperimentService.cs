// Stands in for the Cymetec platform SDK's ExperimentService and LeanplumSettings: the variables count as loaded at
// once, each holding the default its caller defined (see LeanplumSDK.Var); the settings are taken and not used.
namespace Cymetec
{
    public class ExperimentService
    {
        public bool AreVariablesLoaded
        {
            get { return true; }
        }

        public static void OverrideLeanplumSettings(LeanplumSettings settings)
        {
        }
    }

    public class LeanplumSettings
    {
        public string AppId { get; set; }

        public string DevKey { get; set; }

        public string ProdKey { get; set; }
    }
}
