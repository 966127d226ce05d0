// Stands in for the Leanplum SDK's variables (LeanplumSDK.Var): no values ever come from a server, so each variable
// holds the default it was defined with.
namespace LeanplumSDK
{
    public static class Var
    {
        public static Var<T> Define<T>(string name, T defaultValue)
        {
            return new Var<T>(defaultValue);
        }
    }

    public class Var<T>
    {
        internal Var(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }
}
