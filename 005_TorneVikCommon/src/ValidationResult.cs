using System.Collections.Generic;

namespace TorneVik.Common
{
    /// <summary>
    /// The outcome of validating a request: valid while no error was added.
    /// </summary>
    public class ValidationResult
    {
        private readonly List<string> errors = new List<string>();

        /// <summary>
        /// A new, empty result each time, so errors added to it stay with the caller.
        /// </summary>
        public static ValidationResult Success
        {
            get { return new ValidationResult(); }
        }

        public bool IsValid
        {
            get { return errors.Count == 0; }
        }

        public IList<string> Errors
        {
            get { return errors; }
        }

        public void AddError(string error)
        {
            errors.Add(error);
        }
    }
}
