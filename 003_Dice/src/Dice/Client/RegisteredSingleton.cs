using System;

namespace Dice.Client
{
    /// <summary>
    /// Marks a component that Bootstrap creates on the "Singletons" object at start-up. With a
    /// feature gate it is created only once that feature is on (at start-up or when the features
    /// are updated).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RegisteredSingleton : Attribute
    {
        public readonly string featureGate;
        public readonly string uiFeatureGate;

        public RegisteredSingleton(string featureGate = null, string uiFeatureGate = null)
        {
            this.featureGate = featureGate;
            this.uiFeatureGate = uiFeatureGate;
        }
    }
}
